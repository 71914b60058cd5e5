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

    /// <summary>Runs frames that take no game time, waiting in real time (10 s at most) until no
    /// request to a server is in flight, as a player waits out the sign-in's spinner.</summary>
    public static void AwaitRequests()
    {
        HttpClient client = (HttpClient)typeof(HttpClient).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        FieldInfo inFlight = typeof(HttpClient).GetField("wwwFlagMap", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < 1000 && client != null && ((System.Collections.IDictionary)inFlight.GetValue(client)).Count > 0; i++)
        {
            System.Threading.Thread.Sleep(10);
            Engine.Frame(0f);
        }
    }

    /// <summary>Forgets what the program holds in memory, as a new run of it would.</summary>
    public static void Restart()
    {
        // A new run has none of the objects an earlier one kept across scene loads, nor their
        // schedules and requests in flight: the heartbeat's and the log upload's sign-ins lock the map.
        MethodInfo destroyNow = typeof(Engine).GetMethod("DestroyNow", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (GameObject g in Engine.SceneObjects())
            if (g.transform.parent == null) destroyNow.Invoke(null, new object[] { g });
        foreach (Type t in new[] { typeof(HeartBeat), typeof(LogUploader), typeof(BasePlatformPay) })
            t.GetField("isStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Player).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TutorialModuleScript.Opened = false;
        // The same draws each run, so a test sees the same chain every time.
        typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(7));
        ((System.Collections.IDictionary)typeof(LevelChooseController).GetField("forbitDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }
}
