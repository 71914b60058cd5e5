using UnityEngine;

/// <summary>
/// Fits the UI, laid out for a 960x640 screen, to the real screen's proportions.
/// </summary>
public class PanelAdaptionScript
{
    public const float DesignWidth = 960f;
    public const float DesignHeight = 640f;

    /// <summary>
    /// The scale for a module's root: 1 on a screen as wide as the design or wider, smaller on a
    /// narrower one so that nothing is cut off at the sides.
    /// </summary>
    public static Vector3 GetLocalScale()
    {
        float scale = Mathf.Min(1f, Screen.width * DesignHeight / (Screen.height * DesignWidth));
        return Vector3.one * scale;
    }
}
