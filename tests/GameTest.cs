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

    public void Dispose()
    {
        File.Delete(prefsFile);
        File.Delete(prefsFile + ".next");
    }
}
