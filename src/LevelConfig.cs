using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level scene's settings, taken from the stage's record in the catalogue when the scene
/// starts: the timer, the missions (an icon and a text each: balls cleared "done/total", the
/// score to reach), the star scores; and the level's static flags.
/// </summary>
public class LevelConfig : MonoBehaviour
{
    public bool NeedTiming;
    public float LimitTimeConfig;
    /// <summary>Timer seconds that pass for each second of play.</summary>
    public float TimeDeltaConfig = 1f;
    public List<string> sprList = new List<string>();
    public List<string> textList = new List<string>();
    public List<int> StarScores = new List<int>();
    public int ScoreGoal;
    /// <summary>The boss of the stage: which one, how it moves and fires, the seconds between
    /// volleys, shots a volley, its health.</summary>
    public bool HasBoss;
    public string Boss;
    public BOSSTYPE BossType;
    public FIRETYPE FireType;
    public float FireCD = 5f;
    public int FireCount = 1;
    public int BossHealth = 3;
    /// <summary>The scene's paths ("path1", "path2"), which take the stage's points.</summary>
    public iTweenPath[] paths;

    /// <summary>The level's chain runs on two paths.</summary>
    public static bool DoublePath;
    /// <summary>Cleared balls drop gold on this stage.</summary>
    public static bool IsGoldStage;
    /// <summary>Free uses of a pay skill the tutorials give.</summary>
    public static int FreeTimes;
    /// <summary>The skill this level unlocks (0 for none).</summary>
    public static int UnlockSkillId;

    static LevelConfig current;

    /// <summary>The settings of the level being played.</summary>
    public static LevelConfig Current
    {
        get { return current; }
    }

    int total;

    void Awake()
    {
        current = this;
        Stage stage = UtilAlgorithm.GetCurStage();
        int level = LevelMgr.Instance.GetCurLevel();
        DoublePath = stage.Paths.Count > 1 && !LevelMgr.Instance.IsEndlessLevel();
        SpecialTutorial.IsSpecialTutorial = level < 0;
        IsGoldStage = ResourcesMgr.Instance.GetGoldStage(level) != null;
        UnlockSkillId = stage.UnlockSkill;
        FreeTimes = 0;
        NeedTiming = stage.Time > 0;
        LimitTimeConfig = stage.Time;
        StarScores = new List<int>(stage.Stars);
        ScoreGoal = stage.Goal;
        total = stage.Balls * Mathf.Max(1, stage.Waves);
        sprList.Clear();
        textList.Clear();
        if (stage.Waves > 0)
        {
            sprList.Add("mission_clear");
            textList.Add("0/" + total);
        }
        if (ScoreGoal > 0)
        {
            sprList.Add("mission_score");
            textList.Add(ScoreGoal.ToString());
        }
        LevelMgr.Instance.SetUpPaths(stage.Paths);
        for (int i = 0; paths != null && i < paths.Length && i < stage.Paths.Count; i++)
            paths[i].nodes = stage.Paths[i];
        MonsterCreator.Instance.SetUp(stage.Kinds, stage.Balls, stage.Waves);
        MonsterListMgr.Instance.speed = stage.Speed;
        HasBoss = !string.IsNullOrEmpty(stage.Boss);
        Boss = stage.Boss;
        BossType = stage.BossType;
        FireType = stage.FireType;
        FireCD = stage.FireCD > 0 ? stage.FireCD : FireCD;
        FireCount = Mathf.Max(1, stage.FireCount);
        BossHealth = stage.BossHealth > 0 ? stage.BossHealth : BossHealth;
        // The debug panel, while it is on, overrides the timer and the boss.
        if (LevelDebuger.UseDebuger)
        {
            HasBoss = LevelDebuger.HasBoss;
            NeedTiming = LevelDebuger.NeedTiming;
            LimitTimeConfig = LevelDebuger.LimitTimeConfig;
            TimeDeltaConfig = LevelDebuger.TimeDeltaConfig;
            FireCD = LevelDebuger.FireCD;
            FireCount = LevelDebuger.FireCount;
            BossType = LevelDebuger.BossType;
            FireType = LevelDebuger.FireType;
        }
    }

    void Start()
    {
        if (HasBoss)
            Invoke("RemindBoss", 1f);
    }

    /// <summary>A second into the level the warning shows; the boss comes 3 s later, standing
    /// between the shooter and the path.</summary>
    void RemindBoss()
    {
        Messenger.Broadcast("ShowBossReminder");
        Invoke("CreateBoss", 3f);
    }

    void CreateBoss()
    {
        if (Boss == "BullBoss")
            BossMgr.Instance.CreateBullBoss(BossHealth);
        else if (Boss == "TweenBoss")
            BossMgr.Instance.CreateTweenBoss();
        else
            BossMgr.Instance.CreateBossAt(new Vector3(0, -130, -3), BossType, FireType, FireCD, FireCount, 1f, false, BossHealth);
    }

    void OnDestroy()
    {
        if (current == this)
            current = null;
    }

    /// <summary>The clear mission counts the balls cleared.</summary>
    public void OnCleared(int cleared)
    {
        if (sprList.Count > 0 && sprList[0] == "mission_clear")
            textList[0] = Mathf.Min(cleared, total) + "/" + total;
    }
}
