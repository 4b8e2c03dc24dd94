using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the program does, on a fresh PlayerPrefs file; Restart keeps the file.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test gets its own temporary prefs file, deleted in Dispose, so saved values from one
    /// test never reach another.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        // Environment variables are process-wide, which is why the assembly attribute turns off
        // parallel tests.
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Host.Reset();
        PlayerPrefs.DeleteAll();
        // Purchases fail unless a test turns payment on; tests that do turn it off again in a
        // finally block.
        UnityPurchasing.PayForTests(false);
        Program.Register();
    }

    protected static string Load(string scene) => Capture(() => Host.Load(scene));

    protected static string Restart()
    {
        // Only the host is reset and the saved values stay, so the Loading scene sees a returning
        // player.
        Host.Reset();
        return Load("Loading");
    }

    // The loading screen's two clip events: the next scene loads, then the screen hides.
    protected static void LoadNext() => Run("send LoadingControl OnChaneLevel", "send LoadingControl OutLoading");

    // A second start, then the menu it asks for.
    protected static void StartMenu()
    {
        // The first Load writes the new player's save, so the restart counts as a second start,
        // which asks for the menu.
        Load("Loading");
        Restart();
        EnterMenu();
    }

    protected static void EnterMenu()
    {
        LoadNext();
        Run("wait 0.2");
    }

    // Starts a level as the level popup's Play does: selectmap and nextscenes set, then the loading events.
    protected static void Play(string map, string scene = "GamePlay")
    {
        Load("Loading");
        // These are written after the Load, so they replace what the start saved before the next
        // scene loads.
        PlayerPrefs.SetInt("ftur", 7);
        PlayerPrefs.SetInt("firstlose", 1);
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.campaign;
        PlayerPrefs.SetString("selectmap", map);
        PlayerPrefs.SetString("nextscenes", scene);
        LoadNext();
    }

    // The map's first two waves cleared, the first one's gold picked up, up to the start of its last.
    protected static void ClearTwoWaves(string map)
    {
        Play(map);
        Run("wait 4");
        Kill("E1", "E2", "E1");
        for (int i = 0; i < 9; i++)
            Run("send Player100 OnTriggerEnter gold");
        Run("wait 4");
        Kill("E2", "E3", "E4");
        Run("wait 4");
    }

    // The three waves of level 1-1 cleared, then the victory clip's event.
    protected static void WinLevel1()
    {
        ClearTwoWaves("mapnormal1");
        Kill("E1", "E3", "E4", "E5");
        Run("send Player100 OutPush");
    }

    // A killing blow, then the death clip's event that despawns the enemy.
    protected static void Kill(params string[] enemies)
    {
        foreach (string e in enemies)
            Run("send " + e + " hit 100000000 true false", "send " + e + " Des");
    }

    protected static string Run(params string[] lines) => Capture(() => { foreach (string l in lines) Host.Execute(l); });

    protected static string Show(string target = null) => Host.Show(target);

    /// <summary>
    /// Console.Out is process-wide. It is restored in the finally block so that an action that
    /// throws does not leave later output going to this writer.
    /// </summary>
    static string Capture(Action action)
    {
        var output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    /// <summary>
    /// Deletes this test's prefs file.
    /// </summary>
    public void Dispose() => File.Delete(prefs);
}
