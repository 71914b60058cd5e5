/*
 * Maps a point between the world spaces of two cameras by passing it through screen coordinates:
 * world to screen on one camera, then screen to world on the other. The Default methods look both
 * cameras up by scene path on every call, so Camera objects must exist at /UIRoot/LevelChooseMap
 * and /UIRoot/Camera.
 */
using UnityEngine;

public class PositionConvert
{
    #region NGUI

    public static Vector3 DefaultTk2dPosConvertNguiPos(Vector3 tookit2dPosition)
    {
        Camera tk2dCamera = GameObject.Find("/UIRoot/LevelChooseMap").GetComponent<Camera>();
        Camera nguiCamera = GameObject.Find("/UIRoot/Camera").GetComponent<Camera>();

        return Tk2dPosConvertNguiPos(tk2dCamera, nguiCamera, tookit2dPosition);
    }

    public static Vector3 DefaultNguiPosConvertTk2dPos(Vector3 nguiPosition)
    {
        Camera tk2dCamera = GameObject.Find("/UIRoot/LevelChooseMap").GetComponent<Camera>();
        Camera nguiCamera = GameObject.Find("/UIRoot/Camera").GetComponent<Camera>();

        return NguiPosConvertTk2dPos(tk2dCamera, nguiCamera, nguiPosition);
    }

    //Tk2d
    public static Vector3 Tk2dPosConvertNguiPos(Camera tk2dCamera, Camera nguiCamera, Vector3 tookit2dPosition)
    {
        Vector3 nguiScreen = tk2dCamera.WorldToScreenPoint(tookit2dPosition);
        // ScreenToWorldPoint reads z as distance from the camera, so zero puts the result on the
        // NGUI camera's own plane. The reverse direction keeps the depth instead.
        nguiScreen.z = 0;

        return nguiCamera.ScreenToWorldPoint(nguiScreen);
    }

    //Ngui
    public static Vector3 NguiPosConvertTk2dPos(Camera tk2dCamera, Camera nguiCamera, Vector3 nguiPosition)
    {
        Vector3 nguiScreen = nguiCamera.WorldToScreenPoint(nguiPosition);

        return tk2dCamera.ScreenToWorldPoint(nguiScreen);
    }
    #endregion
}
