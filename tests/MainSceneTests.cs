/*
 * Plays the main scene through the host's text commands and checks the level setup, tile-by-tile
 * movement, thief arrivals and thefts, capture and winning, losing every coin, and the
 * commentator's timing. Each test begins on the menu, and two clicks on Play pass the menu and the
 * instruction screen. Timed checks bracket a due moment with one wait just before it and one just
 * after, since Wait rounds seconds to whole 1/60 s frames. From the asserts, tile x,y sits at
 * (50x, -50y), so tile 3,3 is (150, -150).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests : GameTest
{
    [Fact]
    public void PlayOnTheMenuAndTheInstructionsLoadsTheLevelFile()
    {
        Do("click Play", "click Play");
        int coins = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "level_setup.txt")).Count(c => c == 'c');
        Assert.Equal("main_scene", Scene);
        // The expected score is 50 for each 'c' character anywhere in the level file.
        Assert.Equal((50 * coins).ToString(), TextOf("Score"));
        Assert.Same(LevelScript.tiles[3, 3], LevelScript.player.currentTile);
        Assert.Equal(new Vector3(150, -150, -2), LevelScript.player.transform.localPosition);
    }

    [Fact]
    public void ThePlayerWalksATileAtATimeAndStopsAtWalls()
    {
        // Up is yIndex - 1: 3,2 and 3,1, then the wall at 3,0.
        Do("click Play", "click Play", "hold W 1");
        Assert.Equal(new Vector3(150, -50, -2), LevelScript.player.transform.localPosition);
        Do("swipe 10 -100", "wait 0.1");
        // Two swipe frames and six waiting frames leave the player 17.5 of the 50 units from tile
        // 3,1 toward tile 3,2.
        Assert.Equal(-67.5, LevelScript.player.transform.localPosition.y, 0.01);
        Do("wait 0.3", "hold LeftArrow 0.5");
        // The left key leaves x at 150, so no step is taken to the left of tile 3,2.
        Assert.Equal(new Vector3(150, -100, -2), LevelScript.player.transform.localPosition);
    }

    [Fact]
    public void ThievesAppearEveryThreeSecondsAndStealACoinNearby()
    {
        // After 177 frames there is no thief yet, and six more frames bring the first one to tile
        // 10,8.
        Do("click Play", "click Play", "wait 2.95");
        Assert.Empty(LevelScript.enemies);
        Do("wait 0.1");
        Assert.Equal(new Vector3(500, -400, -1), Assert.Single(LevelScript.enemies).transform.localPosition);

        // Its first step takes the coin one tile right, on 11,8.
        string heard = Do("wait 0.15");
        Assert.Null(LevelScript.coins[11, 8]);
        // The stolen coin takes 50 from 1000, both on screen and in the saved points.
        Assert.Equal("950", TextOf("Score"));
        Assert.Equal(950, PlayerPrefs.GetInt("points"));
        Assert.Contains("♪ robber_blue(Clone): coin", heard);

        string[] names = { "robber_green", "robber_orange", "professor" };
        for (int i = 1; i <= 3; i++)
        {
            // Each pass waits 3 s in all, so each later thief is checked just before and just
            // after it arrives.
            Do("wait 2.75");
            Assert.Equal(i, LevelScript.enemies.Count);
            Do("wait 0.1");
            Assert.Equal(names[i - 1] + "(Clone)", LevelScript.enemies[i].gameObject.name);
            Assert.Equal(new Vector3(500, -400, -1), LevelScript.enemies[i].transform.localPosition);
            Do("wait 0.15");
        }
    }

    [Fact]
    public void AThiefNearThePlayerFleesInsteadOfTakingTheCoin()
    {
        // The player reaches 7,8, three tiles left of the thieves' start, as robber_blue first acts.
        Do("click Play", "click Play", "hold RightArrow 1.5", "hold DownArrow 1.75");
        Assert.Equal(new Vector3(350, -400, -2), LevelScript.player.transform.localPosition);
        EnemyScript blue = Assert.Single(LevelScript.enemies);
        Assert.Equal(10, blue.currentTile.xIndex);
        Assert.NotEqual(8, blue.currentTile.yIndex);
        // The thief has left row 8 and the score is still full, so the coin was not taken.
        Assert.Equal("1000", TextOf("Score"));
    }

    [Fact]
    public void CatchingAllFourThievesWins()
    {
        // 12.1 s covers all four arrivals; each capture removes its thief at once, and the saved
        // count follows.
        Do("click Play", "click Play", "wait 12.1");
        foreach (EnemyScript thief in LevelScript.enemies.ToArray())
        {
            LevelScript.player.PlayerTryMoveTo(thief.currentTile);
            Assert.DoesNotContain(thief, LevelScript.enemies);
            Assert.Equal(LevelScript.enemies.Count, PlayerPrefs.GetInt("thievesLeft"));
        }
        string soon = Do("wait 2.4");
        Assert.Equal("main_scene", Scene);
        // With carriage returns stripped, the newline tells the plain capture clip apart from the
        // capture_dialog clips.
        Assert.Contains("♪ player(Clone): capture\n", soon.Replace("\r", ""));
        Assert.Contains("♪ player(Clone): capture_dialog_", soon);
        Assert.DoesNotContain("one_left", soon);
        Assert.Contains("♪ player(Clone): one_left_dialog_", Do("wait 0.2"));
        Assert.Equal("win_scene", Scene);
        Assert.Equal(LevelScript.level.Points.ToString(), TextOf("Points"));
    }

    [Fact]
    public void LosingTheLastCoinLoadsTheLoseScreenHalfASecondLater()
    {
        Do("click Play", "click Play");
        foreach (GameObject coin in LevelScript.coins)
        {
            // Tiles without a coin hold null, so the call is null-conditional.
            coin?.GetComponent<CoinScript>().PickUp();
        }
        Do("wait 0.45");
        Assert.Equal("main_scene", Scene);
        Do("wait 0.1");
        Assert.Equal("lose_scene", Scene);
    }

    [Fact]
    public void TheCommentatorSpeaksAtOneSecondThenFifteenThenEveryTwenty()
    {
        Do("click Play", "click Play");
        // The waits add up to checks around 1 s, 15 s and 35 s. Do returns only new output, so
        // each window is checked on its own.
        string[] before = { "0.95", "13.9", "19.9" };
        string[] clips = { "intro_dialog_", "random_comment_", "random_comment_" };
        for (int i = 0; i < 3; i++)
        {
            Assert.DoesNotContain("♪ Intro", Do("wait " + before[i]));
            Assert.Contains("♪ Intro: " + clips[i], Do("wait 0.1"));
        }
    }
}
