using UnityEngine;

/// <summary>
/// Fits the game camera to the screen: the level is designed DesignWidth world units wide, and
/// the camera shows as much height as the screen's shape gives.
/// </summary>
public class BackgroundHeightAdaption : MonoBehaviour
{
    public float DesignWidth = 960f;

    /// <summary>Half the visible world height.</summary>
    public static float CameraHeight = 320f;

    void Awake()
    {
        CameraHeight = DesignWidth / 2f * Screen.height / Screen.width;
        Camera cam = GetComponent<Camera>();
        if (cam != null)
            cam.orthographicSize = CameraHeight;
    }
}
