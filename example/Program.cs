using System;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part: registers the two scenes, loads scene 0, runs frames and feeds a player's input.
/// </summary>
public static class GameHost
{
    static bool registered;

    /// <summary>Starts the game afresh, as launching the app does, and runs until scene 1 has started.</summary>
    public static void Start()
    {
        if (!registered)
        {
            SceneManager.Register(0, Scenes.BuildLoaderScene);
            SceneManager.Register(1, Scenes.BuildGameScene);
            registered = true;
        }
        Host.Reset();
        SceneManager.LoadScene(0);
        Host.Run(0.1f);
    }

    /// <summary>A UI button: NGUI sends the method to the tapped object.</summary>
    public static void Tap(string objectName, string method)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null) Console.WriteLine("No " + objectName + " on screen");
        else Tap(go, method);
    }

    public static void Tap(GameObject go, string method)
    {
        go.SendMessage(method);
        Host.Frame();
    }

    /// <summary>A finger swipe over a few frames; the robot answers on the frame after.</summary>
    public static void Swipe(string direction)
    {
        Vector2 start = new Vector2(500, 500);
        Vector2 move = direction == "up" ? Vector2.up : direction == "down" ? -Vector2.up
            : new Vector2(direction == "right" ? 1 : -1, 0);
        TouchPhase[] phases = { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended };
        for (int i = 0; i < phases.Length; i++)
        {
            Input.SetTouches(new Touch { phase = phases[i], position = start + move * (150 * i) });
            Host.Frame();
        }
        Input.SetTouches();
        Host.Frame();
    }

    public static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    /// <summary>The "screen" of an object: its tree with active flags, label texts and sprite names.</summary>
    public static string Show(string objectName)
    {
        StringBuilder sb = new StringBuilder();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
            if (t.name == objectName) { Print(t, 0, sb); break; }
        return sb.Length > 0 ? sb.ToString() : "No " + objectName + "\n";
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(new string(' ', depth * 2)).Append(t.name).Append(t.gameObject.activeSelf ? "" : " (hidden)");
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        if (label != null) sb.Append(" \"").Append(label.text).Append('"');
        if (sprite != null) sb.Append(" [").Append(sprite.spriteName).Append(']');
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, sb);
    }

    /// <summary>Reads one command a line: tap, swipe, wait, show; end of input ends the program.</summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', 3);
            switch (w[0])
            {
                case "tap": Tap(w[1], w[2]); break;
                case "swipe": Swipe(w[1]); break;
                case "wait": Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": Console.Write(Show(w[1])); break;
                case "": break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
    }
}
