// Each test runs the game from a fresh engine and its own PlayerPrefs file; the engine and
// _gameplayData are static, so the tests do not run in parallel.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Engine.Reset();
    }

    /// <summary>A later launch: the saved file is read anew.</summary>
    protected void Relaunch()
    {
        PlayerPrefs.Save();
        string next = prefsFile + ".next";
        File.Copy(prefsFile, next, true);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", next);
        Engine.Reset();
    }

    /// <summary>Runs host commands as the example does, one frame after each; none may fail.</summary>
    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            string output = Program.Run(line);
            Assert.DoesNotContain("error", output);
            Engine.Frame();
        }
    }

    /// <summary>From launch through the opening dialogue and the start button into MainScene.</summary>
    protected static void EnterMainScene()
    {
        Program.Start();
        PassStartScene();
    }

    /// <summary>Through the opening dialogue and the start button into MainScene.</summary>
    protected static void PassStartScene()
    {
        Do("up", "up", "up", "up", "wait 1.5", "click GameStart/startbtn", "wait 3");
    }

    /// <summary>The last week's time runs out and the four ending pages are shown to the summary.</summary>
    protected static void PlayToSummary()
    {
        Do("call GlobalController MainStatsCulculate.ChangeTimeLeft 16", "wait 5");
        for (int page = 0; page < 4; page++) Do("click MainCanvas/endGamePnl/nextend", "wait 2");
    }

    /// <summary>Touches a room (0 bedroom to 4 exercise), then selects and plays one of its options.</summary>
    protected static void Play(int room, int optionId)
    {
        Vector2 at = Scenes.RoomPoints[room];
        string option = "click MainCanvas/bottom/options/optionbg/option" + optionId;
        Do("touch " + at.x + " " + at.y, option, option);
    }

    /// <summary>A saved round in progress, as a launch finds it.</summary>
    protected static void SavedRound(int day)
    {
        _gameplayData._CheckPlayerPrefs();
        _gameplayData.EnterGame();
        day._ChangeCurDay();
    }

    protected static T Get<T>(string path) { return Scenes.Get<T>(path); }
    protected static MainStatsCulculate Stats { get { return Get<MainStatsCulculate>("GlobalController"); } }
    protected static string Shown(string path) { return Get<UnityEngine.UI.Text>(path).text; }
    protected static bool Active(string path) { GameObject go = Scenes.Find(path); return go != null && go.activeInHierarchy; }

    public void Dispose()
    {
        File.Delete(prefsFile);
        File.Delete(prefsFile + ".next");
    }
}
