using UnityEngine;
using Xunit;

public class ThiefRuleTests : GameTest
{
    [Fact]
    public void AThiefStepsLeftTowardsACoinLeftThenUp()
    {
        // Floor only on the thief's tile 10,8, its right 11,8, its left 9,8 and the coin's 9,9: the
        // coin is found only through the left branch, else the thief steps left or right at random.
        LevelScript.tiles = new Tile[21, 21];
        for (int x = 0; x < 21; x++)
        {
            for (int y = 0; y < 21; y++)
            {
                LevelScript.tiles[x, y] = new Tile(x, y, (y == 8 && x >= 9 && x <= 11) || (x == 9 && y == 9));
            }
        }
        LevelScript.coins = new GameObject[21, 21];
        LevelScript.coins[9, 9] = new GameObject("coin");
        LevelScript.isInputReady = true;
        try
        {
            for (int i = 0; i < 10; i++)
            {
                EnemyScript thief = new GameObject("thief").AddComponent<EnemyScript>();
                thief.currentTile = LevelScript.tiles[10, 8];
                thief.isInputReady = true;
                thief.FindPath(10, 8);
                Assert.Same(LevelScript.tiles[9, 8], thief.currentTile);
            }
        }
        finally
        {
            LevelScript.coins = new GameObject[21, 21];
        }
    }

    [Fact]
    public void ANewPlayStartsWithoutTheLastPlaysThieves()
    {
        Do("click Play", "click Play", "wait 12.1");
        Assert.Equal(4, LevelScript.enemies.Count);
        Go("lose_scene");
        Do("click Play", "wait 3.1");
        Assert.Single(LevelScript.enemies);
        Assert.False(LevelScript.hasSpawnedAllEnemies);
    }
}
