/*
 * Drives a thief on the shared tile grid: once ten input-ready frames have passed, it flees when
 * the player is near or otherwise heads for a coin found by a short recursive search, and after
 * each move attempt it checks its tile for the player or a coin. It registers itself in the
 * level's enemy list; capture removes it, lowers the thieves-left count and may schedule the win
 * or the one-left line. Steps go through Movable.TryMoveTo, which only accepts a new step once the
 * previous one has finished.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animator))]
public class EnemyScript : Movable
{
    private int zPos = -1;
    /// <summary>
    /// Search depth limit: FindPath only picks a direction for distances below this, so only coins
    /// one or two steps away draw the thief.
    /// </summary>
    private int maxDistance = 3;
    /// <summary>
    /// Counts input-ready frames and is reset only after a flee, so once it reaches 10 coin seeking
    /// is tried on every frame.
    /// </summary>
    private int counter;
    /// <summary>
    /// Stops FleeX and FleeY from calling each other endlessly: it is cleared each frame and set by
    /// the first fallback, so a flee tries at most two axes.
    /// </summary>
    private bool hasTriedWalk;
    public AudioClip coinClip;

    void Start()
    {
        LevelScript.enemies.Add(this);

        transform.parent = LevelScript.level.transform.parent;
        // A new walkable Tile at index (10, 8), placed at (500, -400), not the grid's own entry;
        // CheckContent compares tiles by reference.
        currentTile = new Tile(10 , 8, true);
        targetPosition = new Vector3(currentTile.xPos, currentTile.yPos, zPos);
        transform.localPosition = targetPosition;

        transform.localScale = new Vector3(100, 100, 1);
    }

    void Update()
    {
        hasTriedWalk = false;

        if (LevelScript.isInputReady)
        {
            counter++;

            // Offsets are in local units at 50 per tile, so a sum under 200 means the player is
            // fewer than four grid steps away.
            float distX = LevelScript.player.transform.localPosition.x - transform.localPosition.x;
            float distY = LevelScript.player.transform.localPosition.y - transform.localPosition.y;

            float absX = Mathf.Abs(distX);
            float absY = Mathf.Abs(distY);

            if (counter >= 10)
            {
                if (absX + absY < 200)
                {
                    // Flees along x when the player is further off vertically and along y
                    // otherwise; ties go to y.
                    if (absX < absY)
                    {
                        FleeX(distX, distY);
                    }
                    else
                    {
                        FleeY(distX, distY);
                    }
                    counter = 0;
                } else
                {
                    // The counter is not reset here, so this runs every frame, but TryMoveTo
                    // refuses until the current step ends.
                    MoveTowardsCoin();
                }
            }
        }

        base.Update();
    }

    /// <summary>
    /// Steps one tile along x away from the player: a negative offset means the player is to the
    /// left, so x+1 is tried. When aligned on x, a random side is tried and then the other; if no
    /// move succeeds, y is tried once through FleeY.
    /// </summary>
    public void FleeX(float playerDistanceX, float playerDistanceY)
    {
        bool walkCheck = false;

        if (playerDistanceX < 0)
        {
            walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex + 1, currentTile.yIndex], zPos);
            CheckContent();
        }   
        if (playerDistanceX == 0)
        {
            // Integer Random.Range excludes its upper bound, so this gives 0 or 1, mapped to -1 or
            // +1.
            int side = (Random.Range(0, 2) * 2) - 1;
            walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex + side, currentTile.yIndex], zPos);

            if (!walkCheck)
            {
                walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex - side, currentTile.yIndex], zPos);
            }
            CheckContent();
        }   
        if (playerDistanceX > 0)
        {
            walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex - 1, currentTile.yIndex], zPos);
            CheckContent();
        }

        if (!walkCheck && !hasTriedWalk)
        {
            hasTriedWalk = true;
            FleeY(playerDistanceX, playerDistanceY);
        }
    }

    /// <summary>
    /// Mirrors FleeX along y: a negative offset means the player is lower on screen, and index y-1
    /// lies higher because yPos drops 50 per index, so the step leads away.
    /// </summary>
    public void FleeY(float playerDistanceX, float playerDistanceY)
    {
        bool walkCheck = false;

        if (playerDistanceY < 0)
        {
            walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex, currentTile.yIndex - 1], zPos);
            CheckContent();
        }
        else if (playerDistanceY == 0)
        {
            int side = (Random.Range(0, 2) * 2) - 1;
            walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex, currentTile.yIndex + side], zPos);

            if (!walkCheck)
            {
                walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex, currentTile.yIndex - side], zPos);
            }
            CheckContent();
        }
        else if (playerDistanceY > 0)
        {
            walkCheck = TryMoveTo(LevelScript.tiles[currentTile.xIndex, currentTile.yIndex + 1], zPos);
            CheckContent();
        }
        if (!walkCheck && !hasTriedWalk)
        {
            hasTriedWalk = true;
            FleeX(playerDistanceX, playerDistanceY);
        }
    }

    /// <summary>
    /// Probes the four neighbours with the Check methods and steps toward the one whose nearest
    /// coin is closest; strict comparisons let up win ties, then right, down and left. With no coin
    /// in reach, a random walkable neighbour is taken.
    /// </summary>
    public void FindPath(int x, int y)
    {
        int shortestDistance = maxDistance;

        // where 0 means no direction found, 1 is up, 2 is right, 3 is down and 4 is left.
        int optimalDirection = 0;

        // E.g. for a coin two tiles to the right, CheckRight(1) finds none and recurses with 2,
        // CheckRight(2) returns 2, which is below 3, so direction 2 wins.
        int upDist = CheckUp(1, x, y + 1);
        if (upDist < shortestDistance)
        {
            optimalDirection = 1;
            shortestDistance = upDist;
        }

        int rightDist = CheckRight(1, x + 1, y);
        if (rightDist < shortestDistance)
        {
            
            optimalDirection = 2;
            shortestDistance = rightDist;
        }

        int downDist = CheckDown(1, x, y - 1);
        if (downDist < shortestDistance)
        {
            
            optimalDirection = 3;
            shortestDistance = downDist;
        }

        int leftDist = CheckLeft(1, x - 1, y);
        if (leftDist < shortestDistance)
        {
           
            optimalDirection = 4;
            shortestDistance = leftDist;
        }

        Animator mAnimator = GetComponent<Animator>();

        switch (optimalDirection)
        {
            case 1:
                mAnimator.SetTrigger("PlayerDown");
                TryMoveTo(LevelScript.tiles[x, y + 1], zPos);
                break;
            case 2:
                mAnimator.SetTrigger("PlayerRight");
                TryMoveTo(LevelScript.tiles[x + 1, y], zPos);
                break;
            case 3:
                mAnimator.SetTrigger("PlayerUp");
                TryMoveTo(LevelScript.tiles[x, y - 1], zPos);
                break;
            case 4:
                mAnimator.SetTrigger("PlayerLeft");
                TryMoveTo(LevelScript.tiles[x - 1, y], zPos);
                break;
            default:

                List<Tile> walkablePaths = new List<Tile>();

                if (LevelScript.tiles[x, y + 1].isWalkable) { walkablePaths.Add(LevelScript.tiles[x, y + 1]); }
                if (LevelScript.tiles[x + 1, y].isWalkable) { walkablePaths.Add(LevelScript.tiles[x + 1, y]); }
                if (LevelScript.tiles[x, y - 1].isWalkable) { walkablePaths.Add(LevelScript.tiles[x, y - 1]); }
                if (LevelScript.tiles[x - 1, y].isWalkable) { walkablePaths.Add(LevelScript.tiles[x - 1, y]); }

                TryMoveTo(walkablePaths[Random.Range(0, walkablePaths.Count)], zPos);

                break;
        }

    }

    /// <summary>
    /// Returns the step count to the nearest coin reached by going up, right or left from here,
    /// never back down. A wall gives maxDistance, a coin before the limit gives currentDist, and
    /// reaching the limit gives twice maxDistance. Depth stops at maxDistance, so one probe visits
    /// at most 1 + 3 + 9 cells.
    /// </summary>
    private int CheckUp(int currentDist, int x, int y)
    {
        if (LevelScript.tiles[x, y].isWalkable)
        {
            if (currentDist < maxDistance)
            {
                if (LevelScript.tiles[x, y].HasCoin())
                {
                    return currentDist;
                }
            }
            else return maxDistance * 2;

            currentDist++;

            int[] distances = new int[3];
            distances[0] = CheckUp(currentDist, x, y + 1);
            distances[1] = CheckRight(currentDist, x + 1, y);
            distances[2] = CheckLeft(currentDist, x - 1, y);

            int smallest = maxDistance;

            for (int i = 0; i < 3; i++)
            {
                if (distances[i] < smallest) { smallest = distances[i]; }
            }

            return smallest;
        }
        else return maxDistance;
    }
    /// <summary>
    /// Same search as CheckUp, branching up, right and down so it never steps back left.
    /// </summary>
    private int CheckRight(int currentDist, int x, int y)
    {
        if (LevelScript.tiles[x, y].isWalkable)
        {
            if (currentDist < maxDistance)
            {
                if (LevelScript.tiles[x, y].HasCoin())
                {
                    return currentDist;
                }
            }
            else return maxDistance * 2;

            currentDist++;

            int[] distances = new int[3];
            distances[0] = CheckUp(currentDist, x, y + 1);
            distances[1] = CheckRight(currentDist, x + 1, y);
            distances[2] = CheckDown(currentDist, x, y - 1);

            int smallest = (maxDistance + 1);

            for (int i = 0; i < 3; i++)
            {
                if (distances[i] < smallest) { smallest = distances[i]; }
            }

            return smallest;
        }
        else return maxDistance;
    }
    /// <summary>
    /// Same search, branching right, down and left.
    /// </summary>
    private int CheckDown(int currentDist, int x, int y)
    {
        if (LevelScript.tiles[x, y].isWalkable)
        {
            if (currentDist < maxDistance)
            {
                if (LevelScript.tiles[x, y].HasCoin())
                {
                    return currentDist;
                }
            }
            else return maxDistance * 2;

            currentDist++;

            int[] distances = new int[3];
            distances[0] = CheckRight(currentDist, x + 1, y);
            distances[1] = CheckDown(currentDist, x, y - 1);
            distances[2] = CheckLeft(currentDist, x - 1, y);

            int smallest = (maxDistance + 1);

            for (int i = 0; i < 3; i++)
            {
                if (distances[i] < smallest) { smallest = distances[i]; }
            }

            return smallest;
        }
        else return maxDistance;
    }
    /// <summary>
    /// Same search, branching up, down and left.
    /// </summary>
    private int CheckLeft(int currentDist, int x, int y)
    {
        if (LevelScript.tiles[x, y].isWalkable)
        {
            if (currentDist < maxDistance)
            {
                if (LevelScript.tiles[x, y].HasCoin())
                {
                    return currentDist;
                }
            }
            else return maxDistance * 2;

            currentDist++;

            int[] distances = new int[3];
            distances[0] = CheckUp(currentDist, x, y + 1);
            distances[1] = CheckDown(currentDist, x, y - 1);
            distances[2] = CheckLeft(currentDist, x - 1, y);

            int smallest = (maxDistance + 1);

            for (int i = 0; i < 3; i++)
            {
                if (distances[i] < smallest) { smallest = distances[i]; }
            }

            return smallest;
        }
        else return maxDistance;
    }

    /// <summary>
    /// Runs after every move attempt, successful or not, so a thief on the player's tile is
    /// captured and a coin on its tile is taken.
    /// </summary>
    public void CheckContent()
    {
        if (currentTile == LevelScript.player.currentTile)
        {
            Capture();
        }

        if (currentTile.HasCoin())
        {
            // PickUp clears the coin's grid entry and may end the game; the sound plays on this
            // thief's own AudioSource.
            LevelScript.coins[currentTile.xIndex, currentTile.yIndex].GetComponent<CoinScript>().PickUp();
            GetComponent<AudioSource>().PlayOneShot(coinClip);
        }
    }

    public void MoveTowardsCoin()
    {
        FindPath(currentTile.xIndex, currentTile.yIndex);
        CheckContent();
    }

    public void Capture()
    {
        // Removed before counting so the win check reflects this capture.
        LevelScript.enemies.Remove(this);

        // Lowered by one, not set to the count, so thieves not yet spawned stay counted as left.
        PlayerPrefs.SetInt("thievesLeft", PlayerPrefs.GetInt("thievesLeft") - 1);

        // A win needs both an empty list and the last spawn done, because the list is also empty
        // when early thieves are caught before the next spawn.
        if(LevelScript.enemies.Count <= 0 && LevelScript.hasSpawnedAllEnemies) {
            LevelScript.level.InvokeWinGame(2.5f);
        } else if (LevelScript.enemies.Count == 1 && LevelScript.hasSpawnedAllEnemies) {
            LevelScript.player.InvokePlayOneLeftDialog(2.5f);
        }

        LevelScript.player.InvokePlayCaptureDialog(0.0f);
        Destroy(this.gameObject);
    }
}
