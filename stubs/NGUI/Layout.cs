// Stand-in for NGUI, the UI plug-in: panels and their clipping, scroll views, grids, the touch
// state of the UI camera, and NGUI's list and helper functions. Sizes and positions are in the
// panel's local units; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A panel clips its content to a region (baseClipRegion: centre x, y and size z, w in its local
/// space) shifted by clipOffset; without clipping the region is the screen. A change of
/// clipOffset, or Refresh, tells onClipMove.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public enum ClippingStyle { None, SoftClip }
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public ClippingStyle clipping = ClippingStyle.None;
    public Vector4 baseClipRegion;
    public float alpha = 1f;
    Vector2 mClipOffset;

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            if (clipping == ClippingStyle.None) return new Vector4(mClipOffset.x, mClipOffset.y, Screen.width, Screen.height);
            return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    /// <summary>The clip region's corners in world space: bottom left, top left, top right, bottom right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, x1 = r.x + r.z * 0.5f, y0 = r.y - r.w * 0.5f, y1 = r.y + r.w * 0.5f;
            Transform t = transform;
            return new[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
        }
    }

    /// <summary>After its content changed: what follows the clipping (e.g. culling) runs again.</summary>
    public void Refresh()
    {
        if (onClipMove != null) onClipMove(this);
    }

    /// <summary>
    /// How far content spanning min..max (local) must move to sit right in the clip region: content
    /// larger than the region leaves no gap at either side, smaller content stays inside it.
    /// </summary>
    public Vector3 SelfCalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 r = finalClipRegion;
        return new Vector3(Constrain(min.x, max.x, r.x - r.z * 0.5f, r.x + r.z * 0.5f),
            Constrain(min.y, max.y, r.y - r.w * 0.5f, r.y + r.w * 0.5f), 0f);
    }

    static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        bool larger = max - min > areaMax - areaMin;
        if (larger ? min > areaMin : min < areaMin) return areaMin - min;
        if (larger ? max < areaMax : max > areaMax) return areaMax - max;
        return 0f;
    }
}

/// <summary>
/// Scrolls its panel's content: moving the panel's object moves the content, and the clip offset
/// moves the other way so the clipped area stays put. Its bounds are those of the widgets below it.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public enum DragEffect { MomentumAndSpring }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool smoothDragStart = true;
    public bool iOSDragEmulation = true;
    public float momentumAmount = 35f;
    public Vector2 customMovement = new Vector2(1f, 0f);

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected Plane mPlane;
    protected Vector3 mLastPos;
    protected Vector3 mMomentum = Vector3.zero;
    protected float mScroll;
    protected Bounds mBounds;
    protected bool mCalculatedBounds;
    protected bool mShouldMove;
    protected int mDragID = -10;
    protected Vector2 mDragStartOffset = Vector2.zero;
    protected bool mDragStarted;

    void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
        mPlane = new Plane(mTrans.rotation * Vector3.back, mTrans.position);
    }

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    /// <summary>The content's widgets in this object's space, measured again at each call.</summary>
    public virtual Bounds bounds
    {
        get
        {
            mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false);
            mCalculatedBounds = true;
            return mBounds;
        }
    }

    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    public virtual bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    /// <summary>Brings the content back to fill the clip region: sprung back, or at once when instant.</summary>
    public virtual bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        Bounds b = bounds;
        Vector3 constraint = panel.SelfCalculateConstrainOffset(b.min, b.max);
        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;
        if (constraint.sqrMagnitude <= 1f) return false;
        if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            SpringPanel.Begin(panel.gameObject, transform.localPosition + constraint, 13f);
        else
        {
            MoveRelative(constraint);
            mMomentum = Vector3.zero;
            mScroll = 0f;
        }
        return true;
    }

    /// <summary>Moves the content with the current touch, along the panel's plane and the allowed axes.</summary>
    public virtual void Drag()
    {
        if (!enabled || UICamera.currentTouch == null || UICamera.currentCamera == null) return;
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
        float dist;
        if (!mPlane.Raycast(ray, out dist)) return;
        Vector3 pos = ray.GetPoint(dist);
        Vector3 offset = mTrans.InverseTransformDirection(pos - mLastPos);
        mLastPos = pos;
        if (!canMoveHorizontally) offset.x = 0f;
        if (!canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        offset = mTrans.TransformDirection(offset);
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
        MoveAbsolute(offset);
    }

    /// <summary>
    /// Scrolls so the clip region sits at that part of the content: 0 puts its left (top) edge on
    /// the content's left (top), 1 its right (bottom) edge on the content's right (bottom). There
    /// are no scroll bars to update.
    /// </summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        Vector4 r = panel.finalClipRegion;
        float left = b.min.x + (b.max.x - r.z - b.min.x) * x;
        float top = b.max.y + (b.min.y + r.w - b.max.y) * y;
        Vector3 shift = new Vector3(canMoveHorizontally ? left + r.z * 0.5f - r.x : 0f, canMoveVertically ? top - r.w * 0.5f - r.y : 0f, 0f);
        MoveRelative(-shift);
    }

    /// <summary>Back to the start: the content's top left in the clip region, its bounds measured again.</summary>
    public void ResetPosition()
    {
        mCalculatedBounds = false;
        mMomentum = Vector3.zero;
        SetDragAmount(0f, 0f, false);
    }

    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
    }

    /// <summary>MoveRelative by a world-space offset.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
    }

    /// <summary>
    /// Notes whether the content is larger than the clip region (mShouldMove); once no touch is
    /// down, the content glides on with its momentum, slowing, and is kept within the panel.
    /// </summary>
    public void LateUpdate()
    {
        Bounds b = bounds;
        Vector4 r = panel.finalClipRegion;
        mShouldMove = (canMoveHorizontally && b.max.x - b.min.x > r.z) || (canMoveVertically && b.max.y - b.min.y > r.w);
        if (UICamera.currentTouch != null || mMomentum.sqrMagnitude < 0.0001f) return;
        MoveAbsolute(mMomentum);
        mMomentum = Vector3.Lerp(mMomentum, Vector3.zero, 9f * Time.deltaTime);
        if (restrictWithinPanel && panel.clipping != UIPanel.ClippingStyle.None) RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
    }
}

/// <summary>
/// Lays its active children out in cells of cellWidth x cellHeight, in child order, from the top
/// left: along a row (Horizontal) or down a column (Vertical). It does so at Start and in the
/// Update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(i * cellWidth, 0f, z) : new Vector3(0f, -i * cellHeight, z);
            i++;
        }
    }

    public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
    public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
    /// <summary>Top first.</summary>
    public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }
}

/// <summary>NGUI's base for content that wraps as it scrolls; the game's UIBetterGrid does its own wrapping.</summary>
public class UIWrapContent : MonoBehaviour { }

/// <summary>The UI camera's touch state: the touch being handled and the camera that saw it (none while no touch is down).</summary>
public class UICamera : MonoBehaviour
{
    public enum ClickNotification { BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public ClickNotification clickNotification;
        public GameObject pressed;
    }

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;

    /// <summary>Whether the touch now down presses that object.</summary>
    public static bool IsPressed(GameObject go) { return currentTouch != null && go != null && currentTouch.pressed == go; }
}

/// <summary>A growable list whose items are counted by size; Sort keeps equal items in their order.</summary>
public class BetterList<T>
{
    public delegate int CompareFunc(T left, T right);
    T[] buffer = new T[8];
    public int size;

    public T this[int i] { get { return buffer[i]; } }

    public void Add(T item)
    {
        if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
        buffer[size++] = item;
    }

    public void Clear()
    {
        System.Array.Clear(buffer, 0, size);
        size = 0;
    }

    public void Sort(CompareFunc comparer)
    {
        for (int i = 1; i < size; i++)
        {
            T item = buffer[i];
            int j = i - 1;
            for (; j >= 0 && comparer(buffer[j], item) > 0; j--) buffer[j + 1] = buffer[j];
            buffer[j + 1] = item;
        }
    }
}

public static class NGUITools
{
    /// <summary>The component on the object or the nearest of its parents that has one.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c) return c;
        }
        return null;
    }

    public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }

    /// <summary>Activates or deactivates the object; its children keep their own state either way, so compatibilityMode changes nothing.</summary>
    public static void SetActive(GameObject go, bool state, bool compatibilityMode) { if (go) go.SetActive(state); }
}

public static class NGUIMath
{
    /// <summary>The box around the widgets at and below content (each centred on its object, width x height), in relativeTo's space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (Transform t in content.Tree())
        {
            if (!considerInactive && !t.gameObject.activeInHierarchy) continue;
            foreach (UIWidget w in t.gameObject.m_Components.OfType<UIWidget>().Where(c => !c.m_Destroyed))
            {
                for (int k = 0; k < 4; k++)
                {
                    Vector3 corner = new Vector3((k < 2 ? -0.5f : 0.5f) * w.width, (k % 2 == 0 ? -0.5f : 0.5f) * w.height, 0f);
                    Vector3 p = relativeTo.InverseTransformPoint(t.TransformPoint(corner));
                    if (!any) { min = max = p; any = true; continue; }
                    min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                    max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
                }
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
