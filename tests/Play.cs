using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game in a new world with its own saved settings, as a player would.
public abstract class Play
{
    protected static void Start(params (string key, int value)[] prefs)
    {
        EngineLoop.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Host.Start();
    }

    protected static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Host.Command));
    }

    // What the game printed (logs, opened addresses) while the commands ran.
    protected static string Printed(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Do(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // The line in "clickable: ..." of show.
    protected static string[] Clickable()
    {
        return Host.Show().Split('\n').First(l => l.StartsWith("clickable:")).Split(' ').Skip(1).ToArray();
    }
}

public abstract class Board : Play
{
    // The board's cells as MakeLevel built them (row × 8 + column).
    protected static List<GameObject> Cells()
    {
        return (List<GameObject>)typeof(MakeLevel).GetField("ObjsDot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MakeLevel.instance);
    }

    static readonly LitJson.JsonData Levels = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "BitMap.json")));

    // Clicks the cells of the level's hint in order, as the shown hint lines would lead a player.
    protected static void Win(int level)
    {
        foreach (string segment in Levels["Level " + level][0]["Hint"].ToString().Replace(" ", "").Split('-'))
            for (int i = 1; i < segment.Length; i += 2)
                ClickCells(int.Parse(segment.Substring(i, 2)));
        Do("wait 0.1");
    }

    protected static void ClickCells(params int[] cells)
    {
        foreach (int cell in cells)
            Do("click " + Cells()[cell].name);
    }

    // Plays a board of the given rows (8 cells each, the rest empty) as level 1.
    protected static void PlayBoard(params string[] rows)
    {
        string map = string.Join(" ", rows.Concat(Enumerable.Repeat("00000000", 7 - rows.Length)));
        Start();
        Scene.Set(LoadJsonData.instance, "TextData", LitJson.JsonMapper.ToObject("{\"Level 1\": [{\"id\": \"1\", \"Type\": \"thang\", \"Map\": \"" + map
            + "\", \"Hint\": \"R00\", \"Scale\": \"1\", \"Padding\": \"(000,000)\"}]}"));
        Do("click TapToPlay", "wait 1");
    }

    // The cells of each live line: "Red: 0 1 2" ...
    protected static string Lines()
    {
        var cells = Cells();
        return string.Join("\n", GameControllerOnBoard().AllColor.Where(l => l.name.EndsWith(" ") && l.isActiveAndEnabled)
            .Select(l => l.name.Trim() + ": " + string.Join(" ", l.DotComplete.Select(d => cells.IndexOf(d)))));
    }

    protected static GameController GameControllerOnBoard()
    {
        return MakeLevel.instance.Map.GetComponentInChildren<GameController>();
    }
}
