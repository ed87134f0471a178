/*
 * Plays the game through host commands and checks the resulting lines, win flag, saved level and
 * the board's DotCount. Each test starts a fresh world with its own prefs through Start or
 * PlayBoard. It clicks cells by index (row × 8 + column, so 9 is row 1, column 1) and compares the
 * Lines text.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Board
{
    [Fact]
    public void EveryShippedLevelIsWonByItsHint()
    {
        // Every level from 1 to 30 gets a fresh world with its "Level" pref preset, so progress
        // saved by one level never leaks into the next.
        for (int level = 1; level <= 30; level++)
        {
            Start(("Level", level));
            Do("click TapToPlay", "wait 1");
            Win(level);
            Assert.True(GameControllerOnBoard().flag_Win, "level " + level + "\n" + Lines());
            Do("wait 2");
            // The saved Level is read only after the wait, and it must have moved on by exactly
            // one, for example from 5 to 6.
            Assert.Equal(level + 1, PlayerPrefs.GetInt("Level"));
            Assert.Contains(UIInGameController.instance.TextPass.text, new[] { "Perfect", "Excellent", "Great" });
        }
    }
}

public class BoardRuleTests : Board
{
    [Fact]
    public void ALineTakesOnlyTheNextDotAndColourDotsOfItsOwnColour()
    {
        PlayBoard("RwwbB000", "0w000000");
        // Clicking 2 and 9 before the red line reaches them adds nothing, as the expectation shows
        // each line still on its start dot.
        ClickCells(2, 9);
        Assert.Equal("Red: 0\nBlue: 4", Lines());
        ClickCells(1, 2, 3);
        Assert.Equal("Red: 0 1 2\nBlue: 4 3", Lines());
        Assert.Equal(1, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void AnAgainDotTakesTwoPassesAndNotThree()
    {
        PlayBoard("RAww0000", "0B000000");
        ClickCells(1, 2, 1);
        Assert.Equal("Red: 0 1 2 1\nBlue: 9", Lines());
        ClickCells(1);
        Assert.Equal("Red: 0 1 2 1\nBlue: 9", Lines());
        Assert.Equal(1, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void ASlideMovesOnAlongItsChainUnlessItsEndIsTaken()
    {
        PlayBoard("RS0S0w0000", "000B0000");
        ClickCells(3, 1);
        Assert.Equal("Red: 0\nBlue: 11 3", Lines());
        ClickCells(11, 1);
        Assert.Equal("Red: 0 1 2 3\nBlue: 11", Lines());
        Assert.Equal(0, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void AJumpGoesOnFromItsOtherEndAndCuttingBackClearsThatToo()
    {
        PlayBoard("RwJ100J1w0", "w0000000");
        ClickCells(1, 2, 6);
        Assert.Equal("Red: 0 1 2\nRed: 5 6", Lines());
        Assert.Equal(1, GameControllerOnBoard().DotCount);
        // Clicking the start cell 0 cuts the line back, and the jumped-on red segment disappears
        // with it.
        ClickCells(0);
        Assert.Equal("Red: 0", Lines());
        Assert.Equal(5, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void TwoColoursThatMixMakeTheMixedLineAndCuttingOneClearsIt()
    {
        PlayBoard("RwMwY00w", "00G00000");
        ClickCells(1, 2, 10, 2);
        Assert.Equal("Red: 0 1 2\nYellow: 4\nGreen: 10", Lines());
        ClickCells(3, 2);
        Assert.Equal("Red: 0 1 2\nOrange: 2\nYellow: 4 3 2\nGreen: 10", Lines());
        ClickCells(0);
        Assert.Equal("Red: 0\nYellow: 4 3 2\nGreen: 10", Lines());
        Assert.Equal(3, GameControllerOnBoard().DotCount);
    }

    [Fact]
    public void AColourAgainStartTakesOnlyItsOwnLineBackOnce()
    {
        PlayBoard("Dww00000", "www00000", "Bw000000");
        ClickCells(1, 2, 10, 8, 0);
        Assert.Equal("Red: 0\nBlue: 16 8", Lines());
        ClickCells(16, 1, 2, 10, 9, 8, 0);
        Assert.Equal("Red: 0 1 2 10 9 8 0\nBlue: 16", Lines());
        Assert.Equal(1, GameControllerOnBoard().DotCount);
        // The second click on 0 clears only the red line, and blue keeps its start at 16.
        ClickCells(0);
        Assert.Equal("Red: 0\nBlue: 16", Lines());
    }
}
