using System.Collections.Generic;

/// <summary>
/// 关卡配置: a stage of a chapter (chapter -1 holds the special stages), its type and what wins it.
/// </summary>
public class Stage
{
    private List<VictoryCondition> victoryConditionList = new List<VictoryCondition>();

    public int ChapterId { get; set; }
    public int StageId { get; set; }
    public int Type { get; set; }

    public List<VictoryCondition> GetVictoryConditionList()
    {
        return victoryConditionList;
    }
}

/// <summary>
/// 胜利条件: one condition for winning a stage, as shown before the fight.
/// </summary>
public class VictoryCondition
{
    public string Description { get; set; }
}
