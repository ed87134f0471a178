using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class RuleTests : Board
{
    [Fact]
    public void EveryShippedLevelIsWonByItsHint()
    {
        for (int level = 1; level <= 30; level++)
        {
            Start(("Level", level));
            Do("click TapToPlay", "wait 1");
            Win(level);
            Assert.True(GameControllerOnBoard().flag_Win, "level " + level + "\n" + Lines());
            Do("wait 2");
            Assert.Equal(level + 1, PlayerPrefs.GetInt("Level"));
            Assert.Contains(UIInGameController.instance.TextPass.text, new[] { "Perfect", "Excellent", "Great" });
        }
    }
}
