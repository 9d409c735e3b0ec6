/*
 * Drives the menu, credits, win and lose screens through the GameTest helpers: Do runs text
 * commands and returns what was printed, Go switches scene, and Scene and TextOf read the
 * resulting state. Timed checks wait just short of a sound cue, then step 0.1 seconds past it,
 * pinning the cue to a narrow window.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void MenuMusicPlaysTheStartClipADialogThenTheLoop()
    {
        Assert.Contains("♪ Music: menu_start (loop)", Do());
        // So the dialog starts between 2.95 and 3.05 seconds after the menu opens.
        Assert.DoesNotContain("♪", Do("wait 2.95"));
        Assert.Contains("♪ Music: menu_dialog_", Do("wait 0.1"));
        // The loop follows between 4.95 and 5.05 seconds in total.
        Assert.DoesNotContain("♪", Do("wait 1.9"));
        Assert.Contains("♪ Music: menu_loop (loop)", Do("wait 0.1"));
    }

    [Fact]
    public void PlayOrSpaceStartsAGameFromEachScreen()
    {
        Do("click Play");
        Assert.Equal("instruction_scene", Scene);
        Do("press Space");
        Assert.Equal("main_scene", Scene);
        Go("lose_scene");
        Do("click Play");
        Assert.Equal("main_scene", Scene);
        Go("win_scene");
        Do("press Space");
        Assert.Equal("main_scene", Scene);
    }

    [Fact]
    public void CreditsGoBackToTheSceneTheyCameFrom()
    {
        Do("click Credits");
        Assert.Equal("credits_scene", Scene);
        Do("click Back");
        Assert.Equal("menu_scene", Scene);
        Go("win_scene");
        // Back from the win screen returns to win_scene rather than the menu.
        Do("click Credits", "click Back");
        Assert.Equal("win_scene", Scene);
    }

    [Fact]
    public void ExitOrEscapeQuitsAndLeavesFullScreen()
    {
        foreach (string quit in new[] { "click Exit", "press Escape" })
        {
            // Reset before each quit path so each one is checked on its own.
            Screen.fullScreen = true;
            Host.Run(new StringReader(quit + "\nlook\n"));
            Assert.False(Screen.fullScreen);
            Assert.DoesNotContain("  Exit", Do());
        }
    }

    [Fact]
    public void StartingTheMenuClearsTheSavedHighScore()
    {
        PlayerPrefs.SetInt("Highscore", 900);
        Host.Start();
        Assert.Equal(0, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void TheWinScreenKeepsTheHighestScore()
    {
        PlayerPrefs.SetInt("Highscore", 500);
        PlayerPrefs.SetInt("points", 700);
        Go("win_scene");
        Assert.Equal("700", TextOf("Points"));
        // 700 beats the stored 500, so it becomes both the shown and the saved highscore.
        Assert.Equal("700", TextOf("Highscore"));
        Assert.Equal(700, PlayerPrefs.GetInt("Highscore"));
        Assert.DoesNotContain("♪", Do("wait 0.95"));
        Assert.Contains("♪ EndScreen: win_dialog_", Do("wait 0.1"));
        Assert.DoesNotContain("♪", Do("wait 1.9"));
        // Both cues must land in the same window, 2.95 to 3.05 seconds after the scene loads.
        string heard = Do("wait 0.1");
        Assert.Contains("♪ EndScreen #2: highscore_explosion", heard);
        Assert.Contains("♪ EndScreen: highscore_dialog_", heard);

        PlayerPrefs.SetInt("points", 300);
        Go("win_scene");
        Assert.Equal("300", TextOf("Points"));
        // 300 is lower, so the saved 700 stays and no highscore cue plays within 3.1 seconds.
        Assert.Equal("700", TextOf("Highscore"));
        Assert.DoesNotContain("highscore", Do("wait 3.1"));
    }

    [Fact]
    public void TheLoseScreenCountsTheCaughtThieves()
    {
        PlayerPrefs.SetInt("thievesLeft", 1);
        Go("lose_scene");
        // One thief left out of four means three are reported caught.
        Assert.Equal("Du nåede at fange 3/4 tyve.", TextOf("Result"));
        Assert.DoesNotContain("♪", Do("wait 0.95"));
        Assert.Contains("♪ Dialog: lose_dialog_", Do("wait 0.1"));
    }
}
