// Stand-in for NGUI, the UI plug-in (global namespace): widgets, labels, buttons and their click
// delegates. Nothing is drawn; a label keeps its text for the host to show.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback call;
    public EventDelegate(Callback call) { this.call = call; }
    public void Execute() { if (call != null) call(); }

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
