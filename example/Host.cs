// The host: Unity's part. It loads the GamePlay scene, runs its frames and plays the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static readonly string[] Colours = { "Red", "Green", "Blue", "Yellow", "Orange", "Pink" };

    public static void Start()
    {
        SceneManager.AddScene("GamePlay", Scene.Build);
        SceneManager.LoadScene("GamePlay");
        EngineLoop.Frame();
        EngineLoop.Frame();
    }

    // Runs one command and then a frame; returns what it prints.
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        if (words.Length == 0) return output;
        switch (words[0])
        {
            case "click":
                if (!Click(words[1])) output = "cannot click " + words[1] + "\n";
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "drag":
                Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0f);
                Find(words[1])?.SendMessage("OnMouseDrag");
                break;
            case "release":
                Find(words[1])?.SendMessage("OnMouseUp");
                break;
            case "wait":
                EngineLoop.Run(Number(words[1]));
                break;
            case "show":
                output = Show();
                break;
            default:
                output = "unknown command " + words[0] + "\n";
                break;
        }
        EngineLoop.Frame();
        return output;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        return EngineLoop.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    // What a player can click: active, interactable, its collider on, and its widgets not faded out.
    static bool Clickable(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        BoxCollider box = go.GetComponent<BoxCollider>();
        return go.activeInHierarchy && button != null && button.interactable && (box == null || box.enabled)
            && go.GetComponents<UIWidget>().All(w => w.color.a > 0.001f);
    }

    public static bool Click(string name)
    {
        GameObject go = EngineLoop.Objects.FirstOrDefault(o => o.name == name && Clickable(o));
        if (go == null) return false;
        EventSystem.current.SetSelectedGameObject(go);
        go.GetComponent<Button>().onClick.Invoke();
        return true;
    }

    public static string Show()
    {
        var text = new StringBuilder();
        var objects = EngineLoop.Objects.ToList();
        text.AppendLine("labels: " + string.Join(" | ", objects.SelectMany(o => o.GetComponents<UILabel>())
            .Where(l => l.gameObject.activeInHierarchy && l.color.a > 0.001f && l.text.Trim() != "").Select(l => l.text.Trim())));
        text.AppendLine("clickable: " + string.Join(" ", objects.Where(Clickable).Select(o => o.name)));
        foreach (GameController board in objects.SelectMany(o => o.GetComponents<GameController>()).Where(b => b.isActiveAndEnabled))
        {
            foreach (DotController line in board.AllColor.Where(l => l.isActiveAndEnabled && Colours.Contains(l.name.Trim())))
                text.AppendLine(line.name.Trim() + ": " + string.Join(" ", line.DotComplete.Select(d => d.name)));
            text.AppendLine("DotCount: " + board.DotCount);
        }
        foreach (SetPosHint hint in objects.SelectMany(o => o.GetComponents<SetPosHint>()).Where(h => h.gameObject.activeInHierarchy))
            text.AppendLine(hint.name + ": " + string.Join(" ", hint.PosHint.Select(p => p.name)));
        return text.ToString();
    }
}
