using System.Collections.Generic;

/// <summary>
/// 关卡配置: a stage of a chapter (chapter -1 holds the special stages), its type and what wins it.
/// </summary>
public class Stage
{
    private List<VictoryCondition> victoryConditionList = new List<VictoryCondition>();
    private List<StageBonus> bonuses = new List<StageBonus>();

    public int ChapterId { get; set; }
    public int StageId { get; set; }
    public int Type { get; set; }

    /// <summary>The level's paths, each a line of points in world units; the chain runs on the first.</summary>
    public List<List<UnityEngine.Vector3>> Paths { get; set; }
    /// <summary>Colours of the balls, from 1.</summary>
    public int Kinds { get; set; }
    /// <summary>Balls of a wave.</summary>
    public int Balls { get; set; }
    /// <summary>Waves of the level; 0 for no end.</summary>
    public int Waves { get; set; }
    /// <summary>Steps a second of the chain.</summary>
    public float Speed { get; set; }
    /// <summary>The time limit in seconds; 0 for none.</summary>
    public float Time { get; set; }
    /// <summary>The score mission; 0 for none.</summary>
    public int Goal { get; set; }
    /// <summary>The score of each star.</summary>
    public List<int> Stars { get; set; }
    /// <summary>The skill the level unlocks; 0 for none.</summary>
    public int UnlockSkill { get; set; }
    /// <summary>The boss that comes (NormalBoss, BullBoss or TweenBoss); empty for none.</summary>
    public string Boss { get; set; }
    /// <summary>How the boss moves and fires, the seconds between its volleys, its shots a volley and its health.</summary>
    public BOSSTYPE BossType { get; set; }
    public FIRETYPE FireType { get; set; }
    public float FireCD { get; set; }
    public int FireCount { get; set; }
    public int BossHealth { get; set; }

    /// <summary>The ring paths of the ring waves and the ring run's rounds.</summary>
    public List<List<UnityEngine.Vector3>> RingPaths { get; set; } = new List<List<UnityEngine.Vector3>>();
    /// <summary>The rounds of the ring run, or the ring waves of an endless stage.</summary>
    public List<RingRound> Rings { get; set; } = new List<RingRound>();

    public List<VictoryCondition> GetVictoryConditionList()
    {
        return victoryConditionList;
    }

    /// <summary>The skill pickups its clears leave on the map.</summary>
    public List<StageBonus> Bonuses
    {
        get { return bonuses; }
    }
}

/// <summary>
/// A skill pickup of a stage: it appears at Pos once Cleared balls of the stage are cleared.
/// </summary>
public class StageBonus
{
    public Skill Skill { get; set; }
    public int Cleared { get; set; }
    public UnityEngine.Vector3 Pos { get; set; }
}

/// <summary>
/// 胜利条件: one condition for winning a stage, as shown before the fight.
/// </summary>
public class VictoryCondition
{
    public string Description { get; set; }
}

/// <summary>
/// 环之轮次: the balls of the ring (front first), the shooter's balls in turn, the free skill
/// (0 = none) and the largest clear needed for the grades A and B.
/// </summary>
public class RingRound
{
    public List<int> Balls { get; set; }
    public List<int> Shots { get; set; }
    public int FreeSkill { get; set; }
    public int ConditionA { get; set; }
    public int ConditionB { get; set; }
}
