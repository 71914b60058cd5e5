/// <summary>
/// What a boss fires each cool-down: a coloured ball into the chain, a bullet turning a ball
/// special (MAGIC: EAT, ICE: SHEILD), or a roar; NORMAL and MAGIC first, in the order of
/// LevelDebuger's toolbar (普通, 泡泡).
/// </summary>
public enum FIRETYPE
{
    NORMAL,
    MAGIC,
    ICE,
    ROAR
}
