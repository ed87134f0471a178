/*
 * Plays challenge mode through the scripted board harness. Each test starts the game with saved
 * integers, sends clicks and timed waits, and then checks the shown text, the clickable names and
 * PlayerPrefs. Challenge progress is kept under LevelChallenger, apart from Level.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : Board
{
    [Fact]
    public void AChallengeWinAtPlayerLevelTwentyOneShowsPassAndTheNextBoard()
    {
        Start(("Level", 21));
        // Clicking w1 to w7, leaving out w4, wins challenge board one, and NextLevel is offered
        // afterwards.
        Do("click Challenge", "wait 1", "click w1", "click w2", "click w3", "click w5", "click w6", "click w7", "wait 5");
        Assert.Contains("NextLevel", Clickable());
        Do("click NextLevel", "wait 3");
        Assert.Contains("LEVEL 2", Host.Show());
        Assert.DoesNotContain("NextLevel", Clickable());
        // The next board, 2, is saved as challenge progress.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelChallenger"));
    }

    [Fact]
    public void TheUnlockPopupAfterLevelTwentyOpensChallengeBoardOne()
    {
        Start(("Level", 20));
        Do("click TapToPlay", "wait 1");
        Win(20);
        Do("wait 3", "click UnlockChallenge", "wait 1");
        Assert.Contains("LEVEL 1", Host.Show());
        Assert.Contains("w7", Clickable());
    }

    [Fact]
    public void TheMixSlideAndJumpTipsShowOnTheirChallengeBoards()
    {
        foreach (var (board, tip) in new[] { (4, "Mix 2 colors to create new color"), (7, "Slide in the direction of the arrow"), (18, "Move to another location") })
        {
            Start(("Level", 21), ("LevelChallenger", board));
            Do("click Challenge", "wait 1");
            Assert.Contains("LEVEL " + board + " | " + tip, Host.Show());
        }
    }

    [Fact]
    public void TheAnimalBoardLeadsPastTheLastChallengeToComingSoonAndResetGoesBackToOne()
    {
        Start(("Level", 21), ("LevelChallenger", 20));
        // Winning board 20 passes the last challenge. Reset then sets LevelChallenger to 1 and
        // leaves Level at 21.
        Do("click Challenge", "wait 1", "click w1", "click w2", "click w4", "click w5", "wait 20");
        Assert.Contains("Coming soon", Host.Show());
        Do("click Reset", "wait 1.5");
        Assert.Contains("LEVEL 1", Host.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("LevelChallenger"));
        Assert.Equal(21, PlayerPrefs.GetInt("Level"));
    }
}
