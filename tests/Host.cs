using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs game code with the console captured.</summary>
public static class Host
{
    static readonly object gate = new object();

    public static string Capture(Action action)
    {
        lock (gate)
        {
            TextWriter old = Console.Out;
            StringWriter w = new StringWriter();
            Console.SetOut(w);
            try { action(); } finally { Console.SetOut(old); }
            return w.ToString();
        }
    }

    /// <summary>A new, empty persistentDataPath, as on a first start of the program.</summary>
    public static string FreshStart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        // The stages are played without their tutorials, which take the first moves; the
        // tutorials' tests turn them on.
        Scenes.StageTutorials = false;
        Restart();
        return dir;
    }

    /// <summary>Forgets what the program holds in memory, as a new run of it would.</summary>
    public static void Restart()
    {
        typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Player).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TutorialModuleScript.Opened = false;
        // The same draws each run, so a test sees the same chain every time.
        typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(7));
        ((System.Collections.IDictionary)typeof(LevelChooseController).GetField("forbitDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }
}
