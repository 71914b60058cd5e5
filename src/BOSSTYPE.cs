/// <summary>
/// How a boss moves; in the order of LevelDebuger's toolbar (移动, 固定, 闪现).
/// </summary>
public enum BOSSTYPE
{
    MOVING,
    STANDING,
    FLASHING
}
