using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// START while the first balls roll in, RUN while the player plays, RINGRUN during a ring run,
/// OVER once the level is won or lost.
/// </summary>
public enum GameState
{
    START,
    RUN,
    RINGRUN,
    OVER
}

/// <summary>
/// The level's state and timer; it ends the level, won (the chain cleared or a goal that wins
/// met) or lost (the chain at the path's end or the time run out), shows the banners and the
/// screens, and records the score and stars on the player.
/// </summary>
public class GameStateController : SingletonDestroyable<GameStateController>
{
    /// <summary>Seconds from the banner to the win or lost screen.</summary>
    public float overDelay = 2f;
    /// <summary>Points for each second left on the clock when the level is won.</summary>
    public int timeBonusScore = 50;

    GameState state = GameState.START;
    bool needTiming;
    float leftTime;
    float timeDelta = 1f;
    bool isWin;
    int cleared;
    int star;
    PlayerFriend passed;

    public static GameStateController Instance
    {
        get { return (GameStateController)mInstance; }
        set { mInstance = value; }
    }

    void Start()
    {
        Player.Instance.GetPlayerDao().StartGame(Player.Instance, LevelMgr.Instance.CurChapter, LevelMgr.Instance.GetCurLevel());
        LevelConfig config = LevelConfig.Current;
        if (config != null)
        {
            needTiming = config.NeedTiming;
            leftTime = config.LimitTimeConfig;
            timeDelta = config.TimeDeltaConfig > 0 ? config.TimeDeltaConfig : 1f;
        }
        InGameUI.Instance.RefreshTime(needTiming ? leftTime : 0);
        InGameUI.Instance.timeText.gameObject.SetActive(needTiming);
        ExplosionMgr.Instance.MakePath();
        Invoke("BeginTutorial", 0.01f);
        Messenger.AddListener("TimeContinue", OnTimeContinue);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("TimeContinue", OnTimeContinue);
    }

    /// <summary>
    /// Time bought after a loss (the goods of item 33): the level goes on, the front balls
    /// rolled back and the item's seconds on the clock.
    /// </summary>
    void OnTimeContinue()
    {
        if (state != GameState.OVER || isWin)
            return;
        CancelInvoke("ShowLost");
        state = GameState.RUN;
        MonsterListMgr.Instance.OnRelife();
        if (needTiming)
            AddTime(ResourcesMgr.Instance.GetItem(33).PowerValue);
        InGameUI.Instance.HideLost();
    }

    /// <summary>
    /// The level's lead-in, once every script has started: a level that unlocks a skill first shows
    /// the skill reminder, whose closing starts the level's tutorial ("TutorialStart"); any other
    /// level starts it at once. A level with a boss waits for the boss to come.
    /// </summary>
    void BeginTutorial()
    {
        if (LevelConfig.Current != null && LevelConfig.Current.HasBoss && !BossMgr.HasBoss)
        {
            Invoke("BeginTutorial", 0.1f);
            return;
        }
        SkillReminderPanel[] reminders = (SkillReminderPanel[])FindSceneObjectsOfType(typeof(SkillReminderPanel));
        if (reminders.Length > 0 && ResourcesMgr.Instance.GetSkillInfo(LevelConfig.UnlockSkillId) != null)
        {
            reminders[0].ShowSkillReminderPanel();
            return;
        }
        try
        {
            Messenger.Broadcast("TutorialStart");
        }
        catch (BroadcastException)
        {
        }
    }

    public GameState GetGameState()
    {
        return state;
    }

    public void ChangeToState(GameState _state)
    {
        if (state == GameState.OVER)
            return;
        state = _state;
    }

    public bool IsOver()
    {
        return state == GameState.OVER;
    }

    public bool IsWin
    {
        get { return isWin; }
    }

    public bool NeedTiming
    {
        get { return needTiming; }
    }

    public float GetLeftTime()
    {
        return leftTime;
    }

    /// <summary>Adds seconds to the level's timer.</summary>
    public void AddTime(float seconds)
    {
        leftTime += seconds;
        InGameUI.Instance.RefreshTime(needTiming ? leftTime : 0);
    }

    /// <summary>The stars a score earns: one for each of the stage's star scores it reaches.</summary>
    public int GetStar(int score)
    {
        int n = 0;
        foreach (int s in LevelConfig.Current.StarScores)
        {
            if (score >= s)
                n++;
        }
        return Mathf.Max(1, n);
    }

    void Update()
    {
        if (state == GameState.START && !MonsterListMgr.Instance.IsSpeedUp)
            state = GameState.RUN;
        if ((state == GameState.RUN || state == GameState.RINGRUN) && needTiming
            && !MonsterListMgr.Instance.IsStopped && !InGameUI.Instance.IsTutorial)
        {
            leftTime -= UtilAlgorithm.GetDeltaTime() * timeDelta;
            if (leftTime <= 0)
            {
                leftTime = 0;
                InGameUI.Instance.RefreshTime(0);
                OnLost();
                return;
            }
            InGameUI.Instance.RefreshTime(leftTime);
        }
    }

    /// <summary>Balls of a kind cleared: the missions follow.</summary>
    public void OnCleared(int kind, int count, int combo)
    {
        cleared += count;
        LevelConfig.Current.OnCleared(cleared);
        InGameUI.Instance.RefreshMissions();
    }

    /// <summary>Won: the time left becomes score, the banner shows, then the win screen.</summary>
    public void OnWin()
    {
        if (state == GameState.OVER)
            return;
        state = GameState.OVER;
        isWin = true;
        MonsterListMgr.Instance.OnGameWin();
        if (needTiming && leftTime > 0)
        {
            ScoreMgr.Instance.AddScore((int)leftTime * timeBonusScore);
            ExplosionMgr.Instance.MakeTimeVFXPar();
        }
        Broadcast("ShowWinLose", true);
        Invoke("ShowWin", overDelay);
    }

    /// <summary>
    /// Lost: the chain stops, the score is recorded without stars, the banner shows, then the lost
    /// screen. The endless level has no last wave: its end is its finish, and the win screen follows.
    /// </summary>
    public void OnLost()
    {
        if (state == GameState.OVER)
            return;
        state = GameState.OVER;
        isWin = LevelMgr.Instance.IsEndlessLevel();
        MonsterListMgr.Instance.OnGameLost();
        if (!isWin)
            Record(ScoreMgr.Instance.GetScore(), 0);
        Broadcast("ShowOverReminder", Player.Instance.GetPlayerItem(17) != null);
        Invoke(isWin ? "ShowWin" : "ShowLost", overDelay);
    }

    /// <summary>The coins still flying land first; the win screen's score is the one its stars and the record take.</summary>
    void ShowWin()
    {
        foreach (FlyMonster fly in FindSceneObjectsOfType(typeof(FlyMonster)))
        {
            if (fly.gameObject.activeInHierarchy)
            {
                Invoke("ShowWin", 0.1f);
                return;
            }
        }
        int score = ScoreMgr.Instance.GetScore();
        star = GetStar(score);
        Record(score, star);
        InGameUI.Instance.ShowWin(score, star, passed);
    }

    void ShowLost()
    {
        InGameUI.Instance.ShowLost();
    }

    static void Broadcast(string eventType, bool arg)
    {
        try
        {
            Messenger<bool>.Broadcast(eventType, arg);
        }
        catch (BroadcastException)
        {
        }
    }

    /// <summary>
    /// Records the stage's end on the player: its score and stars, and the chapter passed when
    /// its last stage is won.
    /// </summary>
    void Record(int score, int _star)
    {
        Player player = Player.Instance;
        int level = LevelMgr.Instance.GetCurLevel();
        int chapter = LevelMgr.Instance.CurChapter;
        PlayerStage best = player.GetPlayerStage(level);
        passed = FindPassedFriend(player, best == null ? 0 : best.Score, score);
        Dictionary<string, object> paramsDic = new Dictionary<string, object>();
        paramsDic["chapterId"] = chapter;
        paramsDic["stageId"] = level;
        paramsDic["star"] = _star;
        paramsDic["score"] = score;
        paramsDic["gold"] = ScoreMgr.Instance.GetGold();
        player.GetPlayerDao().EndGame(player, paramsDic);
        if (_star > 0 && ResourcesMgr.Instance.GetStage(chapter, level + 1) == null
            && ResourcesMgr.Instance.GetStage(chapter + 1, level + 1) != null)
        {
            player.GetPlayerDao().PassStage(player, chapter);
        }
    }

    /// <summary>The best-placed friend whose score the player's new score passes, or null.</summary>
    static PlayerFriend FindPassedFriend(Player player, int oldScore, int score)
    {
        PlayerFriend passed = null;
        PlayerFriendsInfo info = player.GetPlayerDao().LoadPlayerFriends(player, 1, 1);
        foreach (PlayerFriend f in info.PlayerFriendList)
        {
            if (f.PlayerId != player.PlayerId && f.Score > oldScore && f.Score <= score
                && (passed == null || f.Score > passed.Score))
            {
                passed = f;
            }
        }
        return passed;
    }
}
