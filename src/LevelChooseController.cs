using System.Collections.Generic;

/// <summary>
/// The input lock of the map: each popup that is open puts itself here under its own key and
/// removes itself when it closes; taps reach the map (Player.isCanTap) only while none is here.
/// </summary>
public class LevelChooseController
{
    private static readonly Dictionary<string, int> forbitDic = new Dictionary<string, int>();

    public static void PutForbitDic(string key, int value)
    {
        forbitDic[key] = value;
        Player.Instance.isCanTap = false;
    }

    public static void RemoveForbitDic(string key)
    {
        forbitDic.Remove(key);
        Player.Instance.isCanTap = forbitDic.Count == 0;
    }
}
