/*
 * Runs the game host on a fresh temp folder and captures everything it prints, so tests can assert
 * on output. HostRun sends both the host's Out and Console into one StringWriter. Do records the
 * buffer length before each command and returns only the text added after it. Start polls in
 * half-second waits until the Main level is up and loading has finished. Dispose resets the engine
 * loop, restores the console and releases SQLite pools before deleting the folder. StartTests
 * checks a first boot, a restart on the same data, and a level load through a loading scene.
 */
using System;
using System.IO;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>
/// A run of the game as the README starts it: the host on a new data folder, the log kept.
/// </summary>
public sealed class HostRun : IDisposable
{
    /// <summary>
    /// The "N" Guid format gives every run its own folder name made only of hex digits.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
    public readonly GameHost Host = new GameHost();
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The real console writer is kept so Dispose can restore it.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public HostRun()
    {
        Host.Out = log;
        Console.SetOut(log);
    }

    // Starts (or restarts) the game and waits until the menu is up: longer on a low-tier machine.
    public string Start()
    {
        Host.Start(Dir);
        string log = "";
        // Polling stops after at most 40 waits of 0.5 s, about 20 s, or as soon as Main is loaded
        // and the loading panel is hidden.
        for (int i = 0; i < 40 && (Application.loadedLevelName != "Main" || LoadingPanel.Instance.panelLoading.active); i++)
            log += Do("wait 0.5");
        return log;
    }

    // Runs a command; returns what it printed and logged.
    public string Do(string line)
    {
        // The length before the command marks where its output starts.
        int n = log.GetStringBuilder().Length;
        Host.Execute(line);
        return log.ToString().Substring(n);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Console.SetOut(console);
        // Pooled SQLite connections can keep the database file open, so the pools are cleared
        // first. An IOException from the delete is ignored.
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}

[Collection("engine")]
public class StartTests
{
    [Fact]
    public void FirstStartLoadsTheMenuAndASecondStartKeepsTheData()
    {
        using var run = new HostRun();
        // Host.Start is called directly so the loading bar can still be checked mid-load after 1.5
        // s.
        run.Host.Start(run.Dir);
        Assert.True(WSTimer.loginPlatTime > 0);
        run.Do("wait 1.5");
        Assert.InRange(LoadingPanel.Instance.uiStretch.relativeSize.x, 0.1f, 0.3f);
        string log = run.Do("wait 10");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.False(LoadingPanel.Instance.panelLoading.active);
        Assert.True(Handler.Instance && SoundManager.Instance && jalriNor.UI.UIActionHandler.Instance);
        // An EffectManager is only required on high- or mid-level systems.
        Assert.True(EffectManager.Instance || !SysInfoManager.IsSysLevelHighOrMid);
        Assert.Contains("music: " + SoundURL.BGM_MAINPAGE, log);
        Assert.Equal(1, GameController.GetInstance().GlobalModel.GetItemInfo("tutorial").count);
        Assert.True(File.Exists(Path.Combine(run.Dir, "Arkanoid.db")));
        Assert.True(File.Exists(Path.Combine(run.Dir, "PlayerPrefs.json")));

        // The gem count is changed in memory, and the second Start in the same folder must keep 77
        // along with the tutorial item.
        GameContext.Instance.gem_count = 77;
        run.Start();
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(77, GameContext.Instance.gem_count);
        Assert.Equal(1, GameController.GetInstance().GlobalModel.GetItemInfo("tutorial").count);
    }

    [Fact]
    public void ALoadThroughALoadingSceneIsLoadingUntilTheTargetIsUp()
    {
        using var run = new HostRun();
        run.Start();
        SceneManager.Instance.LoadLevelAsync("MapEditor", "Loading");
        // For up to 20 frames, IsLoading must stay true on every frame until MapEditor becomes the
        // loaded level.
        for (int i = 0; i < 20 && Application.loadedLevelName != "MapEditor"; i++)
        {
            Assert.True(SceneManager.Instance.IsLoading());
            EngineLoop.Frame();
        }
        Assert.Equal("MapEditor", Application.loadedLevelName);
    }
}
