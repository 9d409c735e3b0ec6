/*
 * One grid cell holding its indices, walkability and a coin lookup in LevelScript.coins; positions
 * are 50 units per index with y growing downward, so (3, 3) sits at (150, -150).
 */
using UnityEngine;
using System.Collections.Generic;

public class Tile
{
    public int xIndex;
    public int yIndex;
    public bool isWalkable;

    /// <summary>
    /// Not used by any script.
    /// </summary>
    public List<Tile> currentPath = new List<Tile>();

    public Tile(int xIndex, int yIndex, bool isWalkable)
    {
        this.xIndex = xIndex;
        this.yIndex = yIndex;
        this.isWalkable = isWalkable;
    }

    public int xPos
    {
        get { return xIndex * 50; }
    }
    public int yPos
    {
        get { return yIndex * -50; }
    }

    public bool HasCoin()
    {
        if (LevelScript.coins[xIndex, yIndex] != null)
        {
            return true;
        }
        return false;
    }
}
