// Stand-in for FingerGestures, the touch input plug-in. There is no touch screen here: the host
// calls FingerGestures.Touch(x, y) for one finger pressed and lifted at a screen point. Every
// active, enabled FingerDownDetector then sends OnFingerDown(FingerEvent) to its object (or
// its EventMessageTarget), every FingerUpDetector OnFingerUp(FingerEvent), every TapRecognizer
// OnTap(TapGesture). Each event's Selection is the object under the point: the nearest enabled
// collider hit through the cameras of the source's ScreenRaycaster (its Raycaster, else the one on
// its object), else through every camera, the deepest first. A disabled FingerGestures object
// stops all touches.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    /// <summary>One finger down and up at screen point (x, y), in pixels from the bottom left; false
    /// (and nothing sent) when FingerGestures is switched off.</summary>
    public static bool Touch(float x, float y)
    {
        if (((FingerGestures[])FindSceneObjectsOfType(typeof(FingerGestures))).Any(g => !g.isActiveAndEnabled)) return false;
        Vector2 pos = new Vector2(x, y);
        Fire<FingerDownDetector>(pos);
        Fire<FingerUpDetector>(pos);
        Fire<TapRecognizer>(pos);
        return true;
    }

    static void Fire<T>(Vector2 pos) where T : FingerEventDetector
    {
        foreach (T d in (T[])FindSceneObjectsOfType(typeof(T)))
            if (d && d.isActiveAndEnabled) d.Fire(pos);
    }

    /// <summary>The object of the nearest enabled collider under the point, through the cameras given
    /// (all cameras when none), the deepest camera first.</summary>
    internal static GameObject Pick(Camera[] cameras, Vector2 pos)
    {
        IEnumerable<Camera> cams = cameras != null && cameras.Length > 0 ? (IEnumerable<Camera>)cameras
            : ((Camera[])FindSceneObjectsOfType(typeof(Camera))).OrderByDescending(c => c.depth);
        Collider[] colliders = (Collider[])FindSceneObjectsOfType(typeof(Collider));
        foreach (Camera cam in cams)
        {
            if (!cam || !cam.isActiveAndEnabled) continue;
            Ray ray = cam.ScreenPointToRay(pos);
            GameObject best = null;
            float nearest = float.MaxValue, d;
            foreach (Collider c in colliders)
                if (c.enabled && c.gameObject.activeInHierarchy && c.bounds.IntersectRay(ray, out d) && d < nearest)
                {
                    nearest = d;
                    best = c.gameObject;
                }
            if (best != null) return best;
        }
        return null;
    }
}

/// <summary>Which cameras find the object under a finger.</summary>
public class ScreenRaycaster : MonoBehaviour
{
    public Camera[] Cameras = new Camera[0];
}

public class FingerEvent
{
    public Vector2 Position { get; internal set; }
    public GameObject Selection { get; internal set; }
}

public class TapGesture : FingerEvent { }

/// <summary>What the detectors and the tap recognizer share: where the event goes and how its
/// Selection is found.</summary>
public abstract class FingerEventDetector : MonoBehaviour
{
    public ScreenRaycaster Raycaster;
    public GameObject EventMessageTarget;

    internal void Fire(Vector2 pos)
    {
        ScreenRaycaster r = Raycaster ? Raycaster : GetComponent<ScreenRaycaster>();
        GameObject selection = FingerGestures.Pick(r ? r.Cameras : null, pos);
        GameObject target = EventMessageTarget ? EventMessageTarget : gameObject;
        target.SendMessage(Message, Event(pos, selection), SendMessageOptions.DontRequireReceiver);
    }

    internal abstract string Message { get; }
    internal abstract object Event(Vector2 pos, GameObject selection);
}

public class FingerDownDetector : FingerEventDetector
{
    internal override string Message { get { return "OnFingerDown"; } }
    internal override object Event(Vector2 pos, GameObject selection) { return new FingerEvent { Position = pos, Selection = selection }; }
}

public class FingerUpDetector : FingerEventDetector
{
    internal override string Message { get { return "OnFingerUp"; } }
    internal override object Event(Vector2 pos, GameObject selection) { return new FingerEvent { Position = pos, Selection = selection }; }
}

/// <summary>Sees a touch as a tap.</summary>
public class TapRecognizer : FingerEventDetector
{
    internal override string Message { get { return "OnTap"; } }
    internal override object Event(Vector2 pos, GameObject selection) { return new TapGesture { Position = pos, Selection = selection }; }
}
