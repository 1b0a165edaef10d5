/*
 * Base class for the game tests. The constructor resets the engine and the static game state the
 * tests depend on, points PlayerPrefs at a fresh temporary file and redirects Console output into
 * a StringWriter that Log exposes. Dispose restores the console and deletes the file. The helpers
 * load or build scenes and drive Program by object name.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with its own PlayerPrefs file and reads what the game logged.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Static, so Scenes.Install runs once per test process rather than once per test.
    /// </summary>
    static bool installed;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        if (!installed) { Scenes.Install(); installed = true; }
        Engine.Reset();
        PlayerPrefs.path = prefs;
        PlayerPrefs.DeleteAll();
        // A fixed seed makes random choices, such as which minion spawns, repeat from run to run.
        UnityEngine.Random.InitState(7);
        ChangeScenesEvent.eventchange = EventChange.None;
        ShopMenu.indexPlayer = 0;
        LevelsMap.SetLockMouse(false);
        LevelsMap.TeleportToLevel(1);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected string Log { get { return log.ToString(); } }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static void Load(string scene, float seconds = 1f)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(seconds);
    }

    protected static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    protected static int Count(string name)
    {
        // Only objects active in the hierarchy are counted, so a deactivated object counts as
        // gone.
        return Engine.SceneObjects().Count(o => o.name == name && o.activeInHierarchy);
    }

    protected static void Click(string target, string method, string argument = null)
    {
        Program.Command(argument == null ? new[] { "click", target, method } : new[] { "click", target, method, argument });
    }

    protected static void Touch(string a, string b)
    {
        Program.Touch(Find(a), Find(b));
    }

    protected static void Build(Action build)
    {
        Engine.Load(build);
    }
}
