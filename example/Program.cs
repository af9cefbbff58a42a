// The start: builds the scene, runs frames and takes a player's commands on standard input, one a
// line (click NAME, back, wait SECONDS, pause, resume, quit). After each it lets one second of game
// time pass and prints what a player sees. The company-server stand-in runs on the port that
// http_proxy names on 127.0.0.1, until the game ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // The save folder is the first argument when one is given, otherwise .wordgame under the
        // user's home; CreateDirectory does nothing if the folder already exists.
        string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wordgame");
        Directory.CreateDirectory(folder);
        CompanyServer server = null;
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        if (!string.IsNullOrEmpty(proxy) && new Uri(proxy).Host == "127.0.0.1") server = new CompanyServer(new Uri(proxy).Port);

        Engine.Reset(folder);
        Scene.Build();
        Engine.Run(1);
        Console.Write(Show());
        string line;
        // QuitRequested is checked before each read, so a game that quits on its own ends the loop
        // without waiting for input; end of input also ends it.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines are dropped with no echo and no game time.
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            // quit leaves before Command and Run, so no further game time passes.
            if (line == "quit") break;
            Command(line);
            Engine.Run(1);
            if (!Engine.QuitRequested) Console.Write(Show());
        }
        Console.WriteLine("The game has ended.");
        if (server != null) server.Stop();
        return 0;
    }

    public static void Command(string line)
    {
        // Splitting into at most two parts keeps everything after the first space as the argument,
        // so a name may contain spaces.
        string[] words = line.Split(new[] { ' ' }, 2);
        switch (words[0])
        {
            case "click":
                GameObject target = words.Length > 1 ? FindClickable(words[1].Trim()) : null;
                if (!UIEventListener.Click(target)) Console.WriteLine("Nothing visible to click named " + (words.Length > 1 ? words[1] : "?"));
                break;
            case "back": Engine.Press(KeyCode.Escape); break;
            // A bare wait runs one second. The invariant culture parses "0.5" the same under any
            // locale. With the loop's own Run after it, wait 2 lets three seconds pass.
            case "wait": Engine.Run(float.Parse(words.Length > 1 ? words[1] : "1", CultureInfo.InvariantCulture)); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            default: Console.WriteLine("Commands: click NAME, back, wait SECONDS, pause, resume, quit"); break;
        }
    }

    /// <summary>The visible object of that name or path that takes clicks.</summary>
    public static GameObject FindClickable(string name)
    {
        // A name with a slash goes to GameObject.Find as a scene path, without the clickable and
        // visible tests below.
        if (name.Contains("/")) return GameObject.Find(name);
        // A plain name gives the first object, in Engine.AllObjects order, that has that name, a
        // click handler and is visible.
        return Engine.AllObjects().FirstOrDefault(g => g.name == name && Clickable(g) && Engine.IsVisible(g));
    }

    private static bool Clickable(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        // An object counts as clickable only when it has a UIEventListener with an onClick
        // handler; a UIButton alone is not enough.
        return listener != null && listener.onClick != null;
    }

    /// <summary>Each visible screen and dialog box by name, its visible labels, sprites and buttons.</summary>
    public static string Show()
    {
        var text = new System.Text.StringBuilder();
        foreach (Transform screen in GameObject.Find("/UI Root/Camera").transform)
        {
            if (!Engine.IsVisible(screen.gameObject)) continue;
            var labels = new List<string>();
            var sprites = new List<string>();
            var buttons = new List<string>();
            Walk(screen.gameObject, labels, sprites, buttons);
            text.AppendLine("[" + screen.name + "]");
            foreach (string label in labels) text.AppendLine("  " + label.Replace("\n", "\n  "));
            if (sprites.Count > 0)
                text.AppendLine("  sprites: " + string.Join(", ", sprites.GroupBy(s => s).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key).ToArray()));
            if (buttons.Count > 0) text.AppendLine("  buttons: " + string.Join("  ", buttons.ToArray()));
        }
        return text.ToString();
    }

    private static void Walk(GameObject go, List<string> labels, List<string> sprites, List<string> buttons)
    {
        // An inactive object, or one scaled to zero on x or y, hides its whole subtree.
        if (!go.activeSelf || go.transform.localScale.x == 0 || go.transform.localScale.y == 0) return;
        if (Clickable(go))
        {
            // A clickable object prints as one button. Labels and sprites beneath it both go into
            // its parenthesised text, buttons nested inside it are dropped, and its own sprite is
            // never listed. A button with a Label child reading Start prints as
            // StartButton(Start).
            var inside = new List<string>();
            var ignored = new List<string>();
            foreach (Transform child in go.transform) Walk(child.gameObject, inside, inside, ignored);
            UIButton button = go.GetComponent<UIButton>();
            buttons.Add(go.name + (inside.Count > 0 ? "(" + string.Join(" ", inside.ToArray()) + ")" : string.Empty)
                + (button != null && !button.isEnabled ? "[disabled]" : string.Empty));
            return;
        }
        if (go.GetComponent<UITable>() != null)
        {
            if (go.GetComponentsInChildren<UILabel>().Length == 0) return;
            // A table prints as one line with a cell per direct child: a space if the child is
            // inactive, its first label's text if visible, otherwise an underscore. So visible
            // "C", then inactive, then hidden gives "C   _".
            string row = string.Join(" ", go.transform.Cast<Transform>().Select(t => !t.gameObject.activeSelf ? " "
                : Engine.IsVisible(t.gameObject) ? t.GetComponentInChildren<UILabel>().text : "_").ToArray());
            labels.Add(row);
            return;
        }
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled && label.text.Length > 0) labels.Add(label.text);
        UISprite sprite = go.GetComponent<UISprite>();
        // Sprites named only with digits are skipped, and the rest lose their trailing digits, so
        // OptionBack26 counts as OptionBack.
        if (sprite != null && sprite.enabled && !Regex.IsMatch(go.name, "^[0-9]+$")) sprites.Add(Regex.Replace(go.name, "[0-9]+$", string.Empty));
        foreach (Transform child in go.transform) Walk(child.gameObject, labels, sprites, buttons);
    }
}
