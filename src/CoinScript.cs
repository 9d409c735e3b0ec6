/*
 * Holds a coin's grid cell and worth. Its worth is added to the level's Points on start and
 * removed on pickup, so Points tracks the coins not yet collected.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    private int value = 50;

    //positions of coins
    public int xIndex = 1;
    public int yIndex = 1;

    //event functions

    public void Start()
    {
        LevelScript.level.Points += value;
    }

    //custom functions
    public int xPos
    {
        get { return xIndex * 50; }
    }
    public int yPos
    {
        get { return yIndex * -50; }
    }

    public void PickUp()
    {
        LevelScript.level.Points -= value;

        // Five coins give 250; the fifth pickup brings Points to 0 and loads the lose scene after
        // 0.5 seconds.
        if (LevelScript.level.Points <= 0)
        {
            LevelScript.level.InvokeEndGame(0.5f);
        }

        //set coin array to null of the current position
        LevelScript.coins[xIndex, yIndex] = null;
        Destroy(gameObject);
    }

    public void Load()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1);
    }
}
