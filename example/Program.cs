// The start: the host's part, as the Unity player would be. It registers the scenes, loads the
// title scene and runs the frame loop at 30 frames a second of game time, reading commands:
//   tap PATH   a finger on the active object at PATH: OnClick, as NGUI's touch dispatch sends it,
//              and FingerGestures' down, up and tap at the object's screen point, as touch sends them
//   touch X Y  a finger pressed and lifted at screen point (X, Y), in pixels from the bottom left
//   type PATH TEXT  types the text into the active input at PATH
//   show       prints each active label's path and text (NGUI labels, 2D Toolkit text meshes),
//              and each 2D Toolkit animator's clip in brackets
//   gui X Y [TEXT]  a click at (X, Y), in pixels from the top left, on the OnGUI panels (the level's
//              debug panel), with TEXT typed into the text field there
//   wait S     runs S seconds of game time at the pace of real time (servers' replies take real time)
//   quit       (or the end of input) stops
// Each command is followed by one second of game time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public const float FrameTime = 1f / 30f;

    public static int Main()
    {
        Run(Console.In);
        return 0;
    }

    public static void Run(TextReader input)
    {
        Scenes.Register();
        Engine.LoadScene("title");
        Frames(1f);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit") break;
            if (line.StartsWith("tap "))
                Tap(line.Substring(4).Trim());
            else if (line.StartsWith("touch "))
                Touch(line.Substring(6).Trim());
            else if (line.StartsWith("type "))
                Type(line.Substring(5).Trim());
            else if (line == "show")
                Show();
            else if (line.StartsWith("gui "))
                Gui(line.Substring(4).Trim().Split(new[] { ' ' }, 3));
            else if (line.StartsWith("wait "))
                Wait(float.Parse(line.Substring(5).Trim(), System.Globalization.CultureInfo.InvariantCulture));
            else if (line.Length > 0)
                Console.WriteLine("unknown command: " + line);
            Frames(1f);
        }
        Engine.Quit();
    }

    public static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Engine.Frame(FrameTime);
            System.Threading.Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    static void Gui(string[] args)
    {
        float x, y;
        if (args.Length < 2 || !float.TryParse(args[0], out x) || !float.TryParse(args[1], out y))
            Console.WriteLine("gui: X Y [TEXT] expected");
        else
            GUI.Click(x, y, args.Length > 2 ? args[2] : null);
    }

    /// <summary>A finger on the object: its OnClick, then FingerGestures' down, up and tap at its
    /// screen point through its camera (the nearest above it).</summary>
    public static void Tap(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("tap: no active object at " + path);
            return;
        }
        Transform t = go.transform;
        while (t != null && t.GetComponent<Camera>() == null) t = t.parent;
        Vector3 point = t == null ? Vector3.zero : t.GetComponent<Camera>().WorldToScreenPoint(go.transform.position);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        if (t != null) FingerGestures.Touch(point.x, point.y);
    }

    static void Touch(string point)
    {
        string[] xy = point.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        if (xy.Length != 2 || !float.TryParse(xy[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
            || !float.TryParse(xy[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y))
            Console.WriteLine("touch: X Y expected");
        else if (!FingerGestures.Touch(x, y))
            Console.WriteLine("touch: the touch screen is off");
    }

    static void Type(string args)
    {
        int space = args.IndexOf(' ');
        GameObject go = GameObject.Find(space < 0 ? args : args.Substring(0, space));
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        if (input == null)
        {
            Console.WriteLine("type: no active input at " + args);
            return;
        }
        input.label.text = space < 0 ? "" : args.Substring(space + 1);
    }

    static void Show()
    {
        foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled) Console.WriteLine(Engine.PathOf(go) + ": " + label.text);
            tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
            if (mesh != null && mesh.enabled) Console.WriteLine(Engine.PathOf(go) + ": " + mesh.shownText);
            tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
            if (animator != null && animator.enabled && animator.CurrentClip != null) Console.WriteLine(Engine.PathOf(go) + ": (" + animator.CurrentClip.name + ")");
        }
    }
}
