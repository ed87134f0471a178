/*
 * Checks the main game through the scripted board harness. Each test starts with the saved
 * integers it names, drives clicks, key presses, drags and timed waits, and then asserts on the
 * shown text, clickable control names, drawn lines, dot counts and PlayerPrefs. It covers the menu
 * and settings, level play, hints and their purchase popups, rewards, replay and reset, the rate
 * dialog, debug keys, ads, the tutorial demo, sounds and one LitJson writer check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Board
{
    [Fact]
    public void StartShowsTheMenuAndRestoresTheSettings()
    {
        Start(("music", 1));
        // At first only the two menu buttons can be clicked. Clicking any other name returns
        // "cannot click" followed by the name and a newline.
        Assert.Equal(new[] { "TapToPlay", "Setting" }, Clickable());
        Assert.Equal("cannot click Challenge\n", Do("click Challenge"));
        // music 1 unmutes the music source, while the sound source stays muted under its own
        // setting.
        Assert.False(MusicAndSoundsController.instance.AudioSourceMusic.mute);
        Assert.True(MusicAndSoundsController.instance.AudioSourceSounds.mute);
        Do("click Setting");
        Assert.Contains("labels: CHALLENGE | Pass level 20 to unlock | ON | OFF", Host.Show());
    }

    [Fact]
    public void TapToPlayBuildsTheSavedLevelOnce()
    {
        Start(("Level", 5));
        Do("click TapToPlay", "wait 1");
        // A second TapToPlay is refused, so the saved level is built only once.
        Assert.Equal("cannot click TapToPlay\n", Do("click TapToPlay"));
        Assert.Contains("LEVEL 5", Host.Show());
        Assert.NotNull(RandomBG.instance.SprBG.sprite2D);
    }

    [Fact]
    public void ClicksDrawALineAndItsStartClearsIt()
    {
        Start();
        Do("click TapToPlay", "wait 1");
        // Cells are clicked by index. The red line starts at 18, so clicking 19 and 20 extends it,
        // and each newly covered cell lowers DotCount by one, from 6 to 4.
        ClickCells(19, 20);
        Assert.Contains("Red: 18 19 20", Lines());
        Assert.Equal(4, GameControllerOnBoard().DotCount);
        // Clicking a line's start cell cuts the line back to that cell, and DotCount returns to 6.
        ClickCells(18);
        Assert.Contains("Red: 18\n", Lines());
        Assert.Equal(6, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void AWinSavesProgressAndTheNextLevelComesByItself()
    {
        Start();
        Do("click TapToPlay", "wait 1");
        Win(1);
        Do("wait 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Contains(new[] { "Perfect", "Excellent", "Great" }, t => Host.Show().Contains(t));
        Assert.Contains("NextLevel", Clickable());
        Do("wait 10");
        Assert.Contains("LEVEL 2", Host.Show());
    }

    [Fact]
    public void HintsShowTheHintLinesInTurnThenTheButtonGoes()
    {
        Start(("countHint", 2));
        Do("click TapToPlay", "wait 1", "click Hint", "wait 1");
        var hints = GameControllerOnBoard().Hint;
        // With two hints saved, one click shows the first hint line but not the second.
        Assert.Equal(new[] { true, false }, hints.Select(h => h.activeSelf));
        Do("click Hint");
        Assert.DoesNotContain("Hint", Clickable());
        // The second click uses the last hint: the count reaches 0, the button goes, and the
        // second line shows.
        Assert.Equal(0, PlayerPrefs.GetInt("countHint"));
        Assert.True(hints[1].activeSelf);
    }

    [Fact]
    public void WithNoHintsLeftTheFreeHintIsTheOnlyOneThatGrants()
    {
        Start();
        Do("click TapToPlay", "wait 1", "click Hint");
        Assert.Contains("BuyHint1", Clickable());
        // With no hints left, Hint opens the purchase popup. The two buys and Restore print "not
        // paid" and grant nothing.
        Assert.Contains("not paid", Printed("click BuyHint1", "click BuyHint2", "click Restore"));
        Assert.Equal(0, PlayerPrefs.GetInt("countHint"));
        // The free hint adds one hint after half a second, and its button is gone afterwards.
        Do("click FreeHint", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("countHint"));
        Assert.Contains("Hint", Clickable());
        Assert.DoesNotContain("FreeHint", Clickable());
    }

    [Fact]
    public void TheRewardAfterLevelFifteenGivesThreeHintsForAVideo()
    {
        Start(("Level", 15));
        Do("click TapToPlay", "wait 1");
        Win(15);
        // Winning level 15 offers a reward popup. Clicking x3Hint sets the count to 3 and closes
        // the popup, since Accept can no longer be clicked.
        Do("wait 2", "click x3Hint");
        Assert.Equal(3, PlayerPrefs.GetInt("countHint"));
        Assert.DoesNotContain("Accept", Clickable());
    }

    [Fact]
    public void ReplayTakesEveryLineBackToItsStart()
    {
        Start();
        Do("click TapToPlay", "wait 1");
        // Blue starts at 26, so clicking 27 extends it. Replay cuts both lines back to their
        // starts, and DotCount returns to 6.
        ClickCells(19, 20, 27);
        Do("click Replay", "wait 1");
        Assert.Equal("Red: 18\nBlue: 26", Lines());
        Assert.Equal(6, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void TheBoardResetButtonTakesEveryLineBack()
    {
        Start();
        Do("click TapToPlay", "wait 1");
        ClickCells(19, 27);
        Do("click ResetBoard");
        Assert.Equal("Red: 18\nBlue: 26", Lines());
    }

    [Fact]
    public void SettingsSaveMusicAndSoundAndRate()
    {
        Start();
        Do("click Setting", "click Music", "click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(MusicAndSoundsController.instance.AudioSourceSounds.mute);
        Assert.Contains("OpenURL", Printed("click Rate"));
        // Rate prints an OpenURL line and raises the rate call count to 1.
        Assert.Equal(1, GameServices.instance.Social.CallRate);
        Assert.Contains("not paid", Printed("click NoAds"));
        // A second pass through the panel turns music back off, saved as 0. After ExitSetting, the
        // Music button can no longer be clicked.
        Do("wait 0.5", "click ExitSetting", "wait 0.5", "click Setting", "wait 0.5", "click Music", "click ExitSetting");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(MusicAndSoundsController.instance.AudioSourceMusic.mute);
        Assert.DoesNotContain("Music", Clickable());
    }

    [Fact]
    public void BackToMenuReloadsTheSceneAndKeepsTheData()
    {
        Start();
        Do("click TapToPlay", "wait 1");
        // Assert.Same checks that this loader instance survives the menu scene reload.
        LoadJsonData data = LoadJsonData.instance;
        Do("click BackToMenu", "wait 1.2");
        Assert.Equal(new[] { "TapToPlay", "Setting" }, Clickable());
        Assert.Same(data, LoadJsonData.instance);
        Do("click TapToPlay", "wait 1");
        Assert.Contains("LEVEL 1", Host.Show());
    }

    [Fact]
    public void TheRateDialogComesAfterFifteenWinsUnlessRated()
    {
        foreach (int rated in new[] { 0, 1 })
        {
            Start(("CallRate", rated));
            Do("click TapToPlay", "wait 1");
            for (int level = 1; level <= 15; level++)
            {
                Win(level);
                // Level 15's win shows the reward popup, which is closed here with Accept instead
                // of NextLevel.
                Do("wait 3", level == 15 ? "click Accept" : "click NextLevel", "wait 3");
            }
            // After 15 wins, RateNow is offered only when CallRate was 0. Clicking it prints
            // OpenURL, saves CallRate 1 and removes the dialog.
            Assert.Equal(rated == 0, Clickable().Contains("RateNow"));
            if (rated == 0)
            {
                Assert.Contains("OpenURL", Printed("click MoreGames", "click RateNow"));
                Assert.Equal(1, PlayerPrefs.GetInt("CallRate"));
                Assert.DoesNotContain("RateNow", Clickable());
            }
        }
    }

    [Fact]
    public void PastTheLastLevelComesComingSoonAndResetGoesBackToOne()
    {
        // Level 30 is the last level: NextLevel after its win shows Coming soon, and Reset saves
        // Level 1.
        Start(("Level", 30));
        Do("click TapToPlay", "wait 1");
        Win(30);
        Do("wait 3", "click NextLevel", "wait 1");
        Assert.Contains("Coming soon", Host.Show());
        Do("click Reset", "wait 1.5");
        Assert.Contains("LEVEL 1", Host.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void KeysMoveBetweenLevelsAndZoom()
    {
        Start(("Level", 3));
        // D moves one level forward and saves it, and A moves one level back.
        Do("click TapToPlay", "wait 1", "key D", "wait 3");
        Assert.Contains("LEVEL 4", Host.Show());
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Do("key A", "wait 3");
        Assert.Contains("LEVEL 3", Host.Show());
        Do("key Y");
        // Y widens the camera from 5 to 5.1. After U and Q, the size is 5 again and the saved
        // level is 1.
        Assert.Equal(5.1f, Camera.main.orthographicSize, 3);
        Do("key U", "key Q");
        Assert.Equal(5f, Camera.main.orthographicSize, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        // H shows the first hint line, and every cell that line points at is one of the board's
        // buttons.
        Do("key H", "wait 3");
        Assert.True(GameControllerOnBoard().Hint[0].activeSelf);
        Assert.All(GameControllerOnBoard().Hint[0].GetComponent<SetPosHint>().PosHint,
            cell => Assert.Contains(cell.GetComponent<UnityEngine.UI.Button>(), GameControllerOnBoard().btnList));
        Do("key B", "wait 3");
        Assert.Contains("TapToPlay", Clickable());
    }

    [Fact]
    public void TheVideoShowsOnceARunThenTheIconCanBeDraggedAndClicked()
    {
        Start();
        // The video popup appears after 1.1 seconds. While Icon is held after a drag it cannot be
        // clicked, and once released it opens a market link.
        Do("wait 1.1");
        Assert.Contains("ExitVideo", Clickable());
        Do("click ExitVideo", "drag Icon 100 100", "drag Icon 300 300");
        Assert.DoesNotContain("Icon", Clickable());
        Do("release Icon");
        Assert.Contains("OpenURL market://", Printed("click Icon"));
        Do("click TapToPlay", "wait 1", "click BackToMenu", "wait 2.5");
        // After a trip back to the menu, the video does not show again in the same run.
        Assert.DoesNotContain("ExitVideo", Clickable());
    }

    [Fact]
    public void TheBannerShowsOnLevelSixteen()
    {
        Start(("Level", 16));
        Do("click TapToPlay", "wait 11");
        Assert.Contains("OpenURL market://", Printed("click Banner"));
    }

    [Fact]
    public void TheTutorialHandPlaysTheDemoBoardAgainUntilPlayStarts()
    {
        Start();
        // The tutorial demo wins by itself within 3 seconds, has 4 dots a second later as it plays
        // again, and wins again by 6.5 seconds.
        GameController demo = Test.instance.GetComponentInChildren<GameController>();
        Do("wait 3");
        Assert.True(demo.flag_Win);
        Do("wait 1");
        Assert.Equal(4, demo.DotCount);
        Do("wait 2.5");
        Assert.True(demo.flag_Win);
        Do("click TapToPlay", "wait 1");
        // By the Object equality rule, == null is true once the demo is destroyed, even though the
        // reference is still held.
        Assert.True(demo == null);
    }

    [Fact]
    public void TheAgainTipShowsOnLevelTwentyEight()
    {
        Start(("Level", 28));
        Do("click TapToPlay", "wait 2");
        Assert.Contains("Let's go through it 2 times", Host.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("numTipsAgain"));
    }

    [Fact]
    public void ButtonsAndWinsPlayTheirSounds()
    {
        Start(("volume", 1));
        Do("click TapToPlay", "wait 1");
        Win(1);
        // Button sounds are listed before the win sound.
        Assert.Equal(new[] { "Button", "Win" }, MusicAndSoundsController.instance.AudioSourceSounds.played.Select(c => c.name).Distinct());
    }

    [Fact]
    public void TheJsonWriterWritesProperties()
    {
        var writer = new LitJson.JsonWriter();
        writer.WriteObjectStart();
        LitJson.Extensions.Extensions.WriteProperty(writer, "level", 3L);
        LitJson.Extensions.Extensions.WriteProperty(writer, "type", "cheo");
        LitJson.Extensions.Extensions.WriteProperty(writer, "won", true);
        LitJson.Extensions.Extensions.WriteProperty(writer, "scale", 1.5);
        writer.WriteObjectEnd();
        // The writer adds no spaces, writes 3L as 3 and 1.5 as 1.5, and keeps the properties in
        // call order.
        Assert.Equal("{\"level\":3,\"type\":\"cheo\",\"won\":true,\"scale\":1.5}", writer.ToString());
    }
}
