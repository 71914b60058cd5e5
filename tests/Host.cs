using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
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

    /// <summary>Loads scene with the example's builders and runs it 0.1 s.</summary>
    public static void Open(string scene)
    {
        Scenes.Register();
        Engine.LoadScene(scene);
        Program.Frames(0.1f);
    }

    /// <summary>A fresh player in stage level of chapter, loaded as the Loading scene loads it.</summary>
    public static void StartLevel(string level, int chapter = 1)
    {
        FreshStart();
        Scenes.Register();
        Player.Instance.CurChapter = chapter;
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
    }

    /// <summary>The chain's kinds, front first: the stage's balls get kinds, the pusher closes them.</summary>
    public static void Script(IEnumerable<int> kinds)
    {
        List<int> list = kinds.ToList();
        list.Add(UtilAlgorithm.PUSHKIND);
        list.Reverse();
        MonsterListMgr.Instance.SetRemoveListForTutorial(list);
    }

    public static List<Monster> Chain() { return MonsterListMgr.Instance.GetMyList(); }

    /// <summary>A finger lifted over a world point (the game camera shows 960 x 640 units around 0).</summary>
    public static void TouchAt(Vector3 p) { FingerGestures.Touch(p.x + 480, p.y + 320); }

    /// <summary>A tap on the object at path; then seconds run.</summary>
    public static void Tap(string path, float seconds = 0f)
    {
        GameObject.Find(path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        Program.Frames(seconds);
    }

    /// <summary>The label's text at path, null while it is hidden.</summary>
    public static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
