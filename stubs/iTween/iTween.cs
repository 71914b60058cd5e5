// Stand-in for iTween, the tweening plug-in: each tween is an iTween component on the moved object
// that advances every frame (by game time, or real time with "ignoretimescale") and, when done,
// sends its "oncomplete" message to "oncompletetarget" (else the moved object). Tweens: MoveTo and
// MoveFrom ("position" or a "path" of points followed as a smooth curve; "time" or "speed"),
// ScaleTo ("scale"), RotateTo ("x"/"y"/"z" angles), PunchScale ("amount"); "easetype" and "name"
// as the callers pass them (keys in any case). iTweenPath holds named paths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>easeOutExpo is iTween's default when no easetype is given.</summary>
    public enum EaseType { linear, easeOutExpo, easeInOutBounce }

    enum Kind { Move, Scale, Rotate, Punch }

    Kind kind;
    string tweenName;
    Vector3[] points;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    bool realTime, done;
    string onComplete;
    GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Hashtable a = Clean(args);
        Vector3 start = target.transform.position;
        Vector3[] path = a["path"] as Vector3[];
        if (path == null) path = new[] { start, (Vector3)a["position"] };
        else if (path.Length == 0 || path[0] != start) path = new[] { start }.Concat(path).ToArray();
        Launch(target, Kind.Move, a, path, start, path[path.Length - 1]);
    }

    /// <summary>Puts the object at "position" at once and moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Hashtable a = Clean(args);
        Vector3 back = target.transform.position;
        Vector3 start = (Vector3)a["position"];
        target.transform.position = start;
        Launch(target, Kind.Move, a, new[] { start, back }, start, back);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Hashtable a = Clean(args);
        Launch(target, Kind.Scale, a, null, target.transform.localScale, (Vector3)a["scale"]);
    }

    /// <summary>Turns to the given angles (degrees; those not given stay), the short way round.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Hashtable a = Clean(args);
        Vector3 start = target.transform.rotation.eulerAngles, end = start;
        if (a.ContainsKey("x")) end.x = Convert.ToSingle(a["x"]);
        if (a.ContainsKey("y")) end.y = Convert.ToSingle(a["y"]);
        if (a.ContainsKey("z")) end.z = Convert.ToSingle(a["z"]);
        end = new Vector3(start.x + Turn(start.x, end.x), start.y + Turn(start.y, end.y), start.z + Turn(start.z, end.z));
        Launch(target, Kind.Rotate, a, null, start, end);
    }

    static float Turn(float from, float to) { return ((to - from) % 360f + 540f) % 360f - 180f; }

    /// <summary>Shakes the scale by up to "amount" around the present scale, dying away to it.</summary>
    public static void PunchScale(GameObject target, Hashtable args)
    {
        Hashtable a = Clean(args);
        Launch(target, Kind.Punch, a, null, target.transform.localScale, (Vector3)a["amount"]);
    }

    /// <summary>Keys in lower case, as iTween takes them in any case.</summary>
    static Hashtable Clean(Hashtable args)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        return a;
    }

    static void Launch(GameObject target, Kind kind, Hashtable a, Vector3[] path, Vector3 from, Vector3 to)
    {
        foreach (iTween old in Tweens(target).Where(t => t.kind == kind)) old.Halt();
        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.points = path;
        tw.from = from;
        tw.to = to;
        tw.tweenName = a["name"] as string;
        tw.onComplete = a["oncomplete"] as string;
        tw.onCompleteTarget = a["oncompletetarget"] as GameObject ?? target;
        tw.realTime = a["ignoretimescale"] is bool && (bool)a["ignoretimescale"];
        object e = a["easetype"];
        tw.ease = e == null ? EaseType.easeOutExpo : e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString());
        if (a.ContainsKey("speed"))
        {
            float length = 0;
            Vector3[] p = path ?? new[] { from, to };
            for (int i = 1; i < p.Length; i++) length += (p[i] - p[i - 1]).magnitude;
            tw.duration = length / Convert.ToSingle(a["speed"]);
        }
        else tw.duration = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
    }

    static IEnumerable<iTween> Tweens(GameObject target)
    {
        return target.GetComponents<iTween>().Where(t => !t.done);
    }

    void Halt()
    {
        done = true;
        enabled = false;
        Destroy(this);
    }

    void Update()
    {
        if (done) return;
        elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(t);
        if (t < 1f) return;
        Halt();
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget)
            onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
    }

    void Apply(float t)
    {
        float e = Ease(ease, t);
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                tr.position = points.Length == 2 ? from + (to - from) * e : PointOnPath(points, e);
                break;
            case Kind.Scale:
                tr.localScale = from + (to - from) * e;
                break;
            case Kind.Rotate:
                tr.rotation = Quaternion.Euler(from + (to - from) * e);
                break;
            case Kind.Punch:
                tr.localScale = from + to * ((1f - t) * Mathf.Sin(t * 6f * Mathf.PI));
                break;
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
            default: return t;
        }
    }

    /// <summary>Falls to 1 and bounces three times on it, lower each time.</summary>
    static float Bounce(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f) return k * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in Tweens(target).ToList()) t.Halt();
    }

    /// <summary>Stops the tweens of that "name" on every object.</summary>
    public static void StopByName(string name)
    {
        foreach (iTween t in (iTween[])FindSceneObjectsOfType(typeof(iTween)))
            if (!t.done && t.tweenName == name) t.Halt();
    }

    public static void StopByName(GameObject target, string name)
    {
        foreach (iTween t in Tweens(target).ToList())
            if (t.tweenName == name) t.Halt();
    }

    /// <summary>The point at percent (0..1) along a smooth curve through the points (Catmull-Rom,
    /// each stretch between two points taking an equal share).</summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        int n = path.Length - 1;
        if (n < 1) return path[0];
        float f = Mathf.Clamp01(percent) * n;
        int i = Math.Min((int)f, n - 1);
        float u = f - i;
        Vector3 a = path[Math.Max(i - 1, 0)], b = path[i], c = path[i + 1], d = path[Math.Min(i + 2, n)];
        return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * (u * u) + (3f * b - a - 3f * c + d) * (u * u * u));
    }
}

/// <summary>A named path of nodes, known by its name while its object is active.</summary>
public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { paths[pathName] = this; }

    void OnDisable()
    {
        iTweenPath p;
        if (paths.TryGetValue(pathName, out p) && p == this) paths.Remove(pathName);
    }

    /// <summary>The nodes of the active path of that name; null (and a log line) when there is none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath p;
        if (paths.TryGetValue(requestedName, out p) && p) return p.nodes.ToArray();
        Debug.Log("No path with the name " + requestedName);
        return null;
    }
}
