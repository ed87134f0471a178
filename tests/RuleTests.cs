using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class RuleTests : Board
{
    [Fact]
    public void EveryShippedLevelIsWonByItsHint()
    {
        JsonData data = JsonMapper.ToObject(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "BitMap.json")));
        for (int level = 1; level <= 30; level++)
        {
            Start(("Level", level));
            Do("click TapToPlay", "wait 1");
            foreach (string segment in data["Level " + level][0]["Hint"].ToString().Replace(" ", "").Split('-'))
                for (int i = 1; i < segment.Length; i += 2)
                    ClickCells(int.Parse(segment.Substring(i, 2)));
            Do("wait 0.1");
            Assert.True(GameControllerOnBoard().flag_Win, "level " + level + "\n" + Lines());
            Do("wait 2");
            Assert.Equal(level + 1, PlayerPrefs.GetInt("Level"));
            Assert.Contains(UIInGameController.instance.TextPass.text, new[] { "Perfect", "Excellent", "Great" });
        }
    }
}
