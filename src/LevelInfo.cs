/// <summary>
/// 玩家等级: what a player level gives.
/// </summary>
public class LevelInfo
{
    public int Level { get; set; }
    public float ScoreAddition { get; set; }
}
