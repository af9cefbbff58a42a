// Drives the game as the start joins it: the example's scene in a fresh persistent folder,
// clicks, the back key and game time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static string Folder;

    /// <summary>A new player; http_proxy points at the server, or at a closed local port.</summary>
    public static void Start(CompanyServer server = null, Action beforeStart = null)
    {
        Folder = Path.Combine(Path.GetTempPath(), "wordgame-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + (server != null ? server.Port : 1));
        Restart(beforeStart);
    }

    /// <summary>Starts the game again on the same persistent folder.</summary>
    public static void Restart(Action beforeStart = null)
    {
        UnityEngine.Debug.quiet = true;
        Engine.Reset(Folder);
        if (beforeStart != null) beforeStart();
        Scene.Build();
        Engine.Run(1);
    }

    public static void Click(string name)
    {
        Assert.True(UIEventListener.Click(Program.FindClickable(name)), "nothing visible to click named " + name);
        Engine.Run(1);
    }

    public static void Back()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Run(1);
    }

    public static bool Visible(string path) { return Engine.IsVisible(GameObject.Find("/UI Root/Camera/" + path)); }
    public static int Coins { get { return MyPlayerPrefsManager.loadCoin(); } }
    public static string Text(string path) { return GameObject.Find("/UI Root/Camera/" + path).GetComponent<UILabel>().text; }
    public static MyQuestionManager Question { get { return GameObject.Find("/UI Root/Camera/PlayScreen").GetComponent<MyQuestionManager>(); } }

    /// <summary>From the start screen (daily dialog closed) to the level's play screen.</summary>
    public static void Play(int category, int stage, int level)
    {
        Click("StartButton");
        Click("Category" + category.ToString("00"));
        Click((MyGameConstants.PREFIX_STAGE_BUTTON_ID + stage).ToString());
        Click((MyGameConstants.PREFIX_LEVEL_BUTTON_ID + level).ToString());
    }

    /// <summary>Clicks the option button of each letter (2000 is A).</summary>
    public static void Guess(string letters)
    {
        foreach (char c in letters.Distinct().Where(char.IsLetter))
            Click((MyGameConstants.PREFIX_OPTION_ID + c - 'A').ToString());
    }

    /// <summary>Runs SQL on the game's copy of a database in the persistent folder.</summary>
    public static void Sql(string file, string sql)
    {
        var db = new MyDatabaseManager("URI=file:" + Path.Combine(Folder, file));
        db.ExecuteQuery(sql);
        db.CloseSqlConnection();
    }

    /// <summary>What the game prints to standard output while the action runs.</summary>
    public static string Output(Action action)
    {
        TextWriter before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(before); }
        return output.ToString();
    }

    public static int Balloons { get { return GameObject.Find("/UI Root/Camera/PlayScreen").GetComponent<MyPlayScreenManager>().Balloon.Count(b => b.activeSelf); } }

    /// <summary>Guesses every letter of the current answer.</summary>
    public static void Solve() { Guess(Question.answerInString); }
}
