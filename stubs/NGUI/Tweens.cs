// Stand-in for NGUI, the UI plug-in: the tweens (position, scale, rotation, alpha) and the spring
// that moves a panel. They advance each frame by Time.deltaTime in Update.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs from the start (factor 0) to the end (factor 1) in duration seconds, or back when played in
/// reverse, applying each step; at the end it disables itself and runs its onFinished delegates. A
/// tween that is enabled plays forward from where it is.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once }
    public Style style = Style.Once;
    public float duration = 1f;
    List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    bool forward = true;

    void Update()
    {
        factor += (duration > 0f ? Time.deltaTime / duration : 1f) * (forward ? 1f : -1f);
        bool done = forward ? factor >= 1f : factor <= 0f;
        factor = Mathf.Clamp01(factor);
        OnUpdate(factor);
        if (!done) return;
        // Disabled before the delegates run, so one of them may play it again.
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void Play() { Play(true); }
    public void Play(bool forward) { this.forward = forward; enabled = true; }
    public void PlayReverse() { Play(false); }

    /// <summary>Back to the start of the direction it plays in.</summary>
    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        OnUpdate(factor);
    }

    public void AddOnFinished(EventDelegate.Callback del) { onFinished.Add(new EventDelegate(del)); }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

/// <summary>Turns through the Euler angles from "from" to "to".</summary>
public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

/// <summary>Fades the widget on its object, or else the panel.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    public float value
    {
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            UIPanel p = GetComponent<UIPanel>();
            if (w != null) w.alpha = value;
            else if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}

/// <summary>
/// Moves a panel smoothly to a local position (the closer, the slower), its clip offset following
/// so the clipped area stays where it is; it disables itself on arrival.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    Vector3 target;
    float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)Math.Exp(-strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
    }
}
