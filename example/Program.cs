// The player's part: adds the game's scenes, loads the start screen and plays typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Adds the scenes before loading the start scene, then echoes each input line prefixed with
    /// "&gt; " so the output shows which command produced what follows. It stops at end of input or
    /// when Host.Quitted turns true.
    /// </summary>
    public static void Main()
    {
        Scenes.AddAll();
        Host.LoadScene("Load1StartButton");
        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Play(line);
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so "1.5" reads the same whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Plays one command line; input commands last one frame.
    public static void Play(string line)
    {
        // Empty entries are dropped, so "press  10 20" still gives ["press", "10", "20"].
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and do not advance a frame.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        GameObject named = w.Length > 1 ? GameObject.Find(w[1]) : null;
        if ((w[0] == "click" || w[0] == "send") && named == null)
        {
            Console.WriteLine("no active object " + (w.Length > 1 ? w[1] : ""));
            return;
        }
        switch (w[0])
        {
            case "click":
                // As a tap: a button that is off does nothing.
                if (named.GetComponent<Button>() is Button button && button.enabled) button.onClick.Invoke();
                break;
            case "press": Host.Press(F(w[1]), F(w[2])); break;
            case "move": Host.Move(F(w[1]), F(w[2])); break;
            case "release": Host.Release(); break;
            case "touch":
                // Reads the numbers in pairs: "touch 1 2 3 4" gives (5-1)/2 = 2 touches, (1,2) and
                // (3,4). An odd trailing number is ignored.
                Host.Touch(Enumerable.Range(0, (w.Length - 1) / 2).Select(i => new Vector2(F(w[1 + 2 * i]), F(w[2 + 2 * i]))).ToArray());
                break;
            case "lift": Host.Lift(); break;
            // Holds the key down for exactly one step. The command then returns, so no second step
            // follows.
            case "key":
                Host.Key(Enum.Parse<KeyCode>(w[1]), true);
                Host.Step();
                Host.Key(Enum.Parse<KeyCode>(w[1]), false);
                return;
            case "send":
                // With fewer than four words there is no argument. Otherwise an integer word is
                // sent as an int and any other word as a string, so "send Car Msg 3" passes 3.
                object arg = w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : (object)w[3];
                if (arg == null) named.SendMessage(w[2]);
                else named.SendMessage(w[2], arg);
                return;
            case "net": Host.InternetReachable = w[1] == "on"; return;
            case "wait": Host.Run(F(w[1])); return;
            case "show": Console.Write(Show()); return;
            default: Console.WriteLine("unknown command " + w[0]); return;
        }
        // Only commands that break out of the switch reach this single step, so presses, moves,
        // touches and clicks each last one frame.
        Host.Step();
    }

    // The screen as text: the scene and its active objects with what they show.
    public static string Show()
    {
        var text = new System.Text.StringBuilder("scene " + Host.SceneName + "\n");
        foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy))
        {
            string shows = "";
            if (go.GetComponent<Image>() is Image image && image.enabled)
                shows += " sprite=" + (image.sprite ? image.sprite.name : "none") + " color=" + image.color;
            if (go.GetComponent<Slider>() is Slider slider) shows += " value=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
            if (go.GetComponent<Animator>() is Animator animator)
                shows += " animator(" + string.Join(", ", animator.Parameters.Select(p => p.Key + "=" + p.Value)) + ")";
            text.Append("  " + go.name + shows + "\n");
        }
        foreach (var label in GUI.Labels) text.Append("  label " + label.text + " " + label.color + "\n");
        return text.ToString();
    }
}
