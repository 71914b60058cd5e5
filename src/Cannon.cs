using System.Collections.Generic;

/// <summary>
/// 炮台: a cannon the player can own, with what each of its levels gives.
/// </summary>
public class Cannon
{
    private List<CannonLevelInfo> levelInfoList = new List<CannonLevelInfo>();

    public int Id { get; set; }

    public List<CannonLevelInfo> LevelInfoList
    {
        get { return levelInfoList; }
    }

    /// <summary>
    /// null for a level the cannon does not have.
    /// </summary>
    public CannonLevelInfo GetLevelInfo(int level)
    {
        return levelInfoList.Find(info => info.Level == level);
    }
}

/// <summary>
/// One level of a cannon: the bonus it adds to each skill.
/// </summary>
public class CannonLevelInfo
{
    private Dictionary<int, float> skillValueDic = new Dictionary<int, float>();

    public int Level { get; set; }

    /// <summary>
    /// Bonus by skill id.
    /// </summary>
    public Dictionary<int, float> GetSkillValueDic()
    {
        return skillValueDic;
    }
}

/// <summary>
/// 玩家炮台: a cannon the player owns and its level.
/// </summary>
public class PlayerCannon
{
    public int Id { get; set; }
    public int CannonId { get; set; }
    public int Level { get; set; }
}
