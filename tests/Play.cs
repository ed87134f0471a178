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

    // The line in "clickable: ..." of show.
    protected static string[] Clickable()
    {
        return Host.Show().Split('\n').First(l => l.StartsWith("clickable:")).Split(' ').Skip(1).ToArray();
    }
}
