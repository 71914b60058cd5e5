/// <summary>
/// Game-wide constants.
/// </summary>
public class Constants
{
    /// <summary>
    /// Seconds for one life to come back.
    /// </summary>
    public static int liveCdTime = 300;
}
