// Stand-in for NGUI, the UI plug-in (global namespace): widgets, labels, sprites and their atlases,
// textures, sliders, inputs, buttons and their click delegates. Nothing is drawn; each widget keeps
// what it shows (text, sprite name, size, alpha, fill) for the host and tests to read.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A call to run on an event. One to a script's method keeps the script and the method's name, as
/// NGUI's inspector does, so that a copy made by Instantiate calls its own copy of the script.
/// </summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();
    Callback call;
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    EventDelegate() { }

    public EventDelegate(Callback call)
    {
        this.call = call;
        mTarget = call == null ? null : call.Target as MonoBehaviour;
        if (mTarget != null) mMethodName = call.Method.Name;
    }

    public void Execute()
    {
        if (mTarget == null)
        {
            if (call != null) call();
            return;
        }
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            System.Reflection.MethodInfo m = t.GetMethod(mMethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m == null) continue;
            try { m.Invoke(mTarget, null); }
            catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return;
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIWidget : MonoBehaviour
{
    public int depth { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public float alpha { get; set; } = 1f;
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

/// <summary>A sprite of an atlas, drawn at the widget's size; fillAmount is the part shown (0 to 1).</summary>
public class UISprite : UIWidget
{
    float mFill = 1f;
    public string spriteName { get; set; } = "";
    public UIAtlas atlas { get; set; }
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

/// <summary>An atlas's sprites by name, with their size in pixels.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The sprite of that name, or null when the atlas has none.</summary>
    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UISpriteData
{
    public string name = "";
    public int width;
    public int height;
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

/// <summary>A progress bar or slider; its value stays within 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
    float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>A text field: what is typed goes into its label.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
}

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>NGUI's touch dispatch sends OnClick; an enabled button runs its delegates.</summary>
    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
