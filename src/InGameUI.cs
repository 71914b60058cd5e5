using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's HUD: score, time, missions, the ring run's ball row, the skill shower and the
/// pay-skill buttons with their counts, the tutorial hands, the menu, and the win and lost screens.
/// </summary>
public class InGameUI : SingletonDestroyable<InGameUI>
{
    public Camera uiCamera;
    public Camera gameCamera;

    public UILabel timeText;
    public UILabel myScoreText;
    public UILabel comboText;
    public ClockScript clock;
    public MissionShower[] missionShowers;
    public BallShower ballShower;
    public SkillShower skillShower;
    public SkillButtonController[] skillButton;
    /// <summary>The skill of each pay-skill button, and the label of its count.</summary>
    public int[] skillIds;
    public UILabel[] skillNumTexts;

    public HandMover inGameHand;
    public GameObject paySkillHand;
    public GameObject skillButtonReminder;
    public GameObject menuPanel;

    public GameObject winPanel;
    public UISprite[] winStars;
    public DetailPanel detailPanel;
    public OverFriendPanel overFriendPanel;
    public GameObject lostPanel;
    public LostShower lostShower;

    bool isTutorial;

    public static InGameUI Instance
    {
        get { return (InGameUI)mInstance; }
        set { mInstance = value; }
    }

    void Start()
    {
        if (inGameHand != null)
            inGameHand.gameObject.SetActive(false);
        SetActive(paySkillHand, false);
        SetActive(skillButtonReminder, false);
        SetActive(menuPanel, false);
        SetActive(winPanel, false);
        SetActive(lostPanel, false);
        if (overFriendPanel != null)
            overFriendPanel.gameObject.SetActive(false);
        if (comboText != null)
            comboText.gameObject.SetActive(false);
        RefreshScore(ScoreMgr.Instance.GetScore());
        RefreshMissions();
        RefreshText();
        Messenger<int>.AddListener("OnComboed", OnComboed);
    }

    void OnDestroy()
    {
        Messenger<int>.RemoveListener("OnComboed", OnComboed);
    }

    static void SetActive(GameObject go, bool active)
    {
        if (go != null)
            go.SetActive(active);
    }

    public bool IsTutorial
    {
        get { return isTutorial; }
    }

    public void RefreshScore(int score)
    {
        if (myScoreText != null)
            myScoreText.text = score.ToString();
    }

    /// <summary>The time left as m:ss.</summary>
    public void RefreshTime(float seconds)
    {
        int s = Mathf.CeilToInt(seconds);
        if (timeText != null)
            timeText.text = (s / 60) + ":" + (s % 60).ToString("00");
        if (clock != null)
            clock.Refresh(s / 60, s % 60);
    }

    /// <summary>Each mission shower shows its mission's icon and text; the ones left over hide.</summary>
    public void RefreshMissions()
    {
        LevelConfig config = LevelConfig.Current;
        if (config == null || missionShowers == null)
            return;
        for (int i = 0; i < missionShowers.Length; i++)
        {
            bool show = i < config.sprList.Count && i < config.textList.Count;
            missionShowers[i].gameObject.SetActive(show);
            if (show)
                missionShowers[i].SetUp(config.sprList[i], config.textList[i]);
        }
    }

    /// <summary>The count of each pay skill: the items of that skill taken into the level.</summary>
    public void RefreshText()
    {
        if (skillIds == null || skillNumTexts == null)
            return;
        for (int i = 0; i < skillIds.Length && i < skillNumTexts.Length; i++)
        {
            int count = 0;
            foreach (PlayerItem item in Player.Instance.GetPlayerGameItemDic().Values)
            {
                if (ResourcesMgr.Instance.GetItem(item.ItemId).SkillId == skillIds[i])
                    count += item.Amount;
            }
            skillNumTexts[i].text = count.ToString();
        }
    }

    void OnComboed(int combo)
    {
        if (comboText == null)
            return;
        comboText.gameObject.SetActive(true);
        comboText.text = "Combo x" + combo;
        CancelInvoke("HideCombo");
        Invoke("HideCombo", 1f);
    }

    void HideCombo()
    {
        comboText.gameObject.SetActive(false);
    }

    /// <summary>The game-camera world position under a position of the UI camera.</summary>
    public Vector3 GetPosByUIPos(Vector3 uiPos)
    {
        Vector3 p = gameCamera.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(uiPos));
        p.z = 0;
        return p;
    }

    /// <summary>The UI-camera position over a position of the game world.</summary>
    public Vector3 GetUIPosByPos(Vector3 pos)
    {
        Vector3 p = uiCamera.ScreenToWorldPoint(gameCamera.WorldToScreenPoint(pos));
        p.z = 0;
        return p;
    }

    public void ShowHandAt(Vector3 pos)
    {
        inGameHand.gameObject.SetActive(true);
        inGameHand.SetPos(pos);
    }

    public void DisHand()
    {
        inGameHand.gameObject.SetActive(false);
    }

    /// <summary>Shows or hides the hand over the pay-skill button index.</summary>
    public void ShowPaySkillHand(bool show, int index)
    {
        if (paySkillHand == null)
            return;
        paySkillHand.SetActive(show);
        if (show)
            paySkillHand.transform.position = skillButton[index].transform.position;
    }

    /// <summary>
    /// A pay-skill button pressed: the shooter holds (the finger lifted from the button fires
    /// nothing); a free use the level gives (LevelConfig.FreeTimes) goes first, else one item of the
    /// button's skill taken into the level; then the skill acts.
    /// </summary>
    public void OnPaySkillButton(int index)
    {
        ShootPoint.Instance.OnButtonPressed();
        if (GameStateController.Instance.IsOver())
            return;
        if (LevelConfig.FreeTimes > 0)
            LevelConfig.FreeTimes--;
        else if (!UsePaySkillItem(skillIds[index]))
            return;
        CastPaySkill(skillIds[index]);
        RefreshText();
    }

    static bool UsePaySkillItem(int skillId)
    {
        Player player = Player.Instance;
        foreach (PlayerItem item in player.GetPlayerGameItemDic().Values)
        {
            if (item.Amount > 0 && ResourcesMgr.Instance.GetItem(item.ItemId).SkillId == skillId)
            {
                int itemId = item.ItemId;
                player.AddPlayerGameItem(itemId, -1);
                player.AddPlayerItem(itemId, -1);
                player.GetPlayerDao().UseItem(player, LevelMgr.Instance.GetCurLevel(), itemId, 1);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A pay skill acts: 1 freezes the chain and the timer, 2 blows up every ball on the path, 9
    /// recolours the chain (AJUST); the random-skill ones (21, 25) drop three pickups of random
    /// skills that wait on the field to be hit; 23 loads an electric ball.
    /// </summary>
    static void CastPaySkill(int skillId)
    {
        Vector3 pos = ShootPoint.Instance.transform.position;
        if (skillId == 21 || skillId == 25)
        {
            for (int i = 0; i < 3; i++)
                SkillBonusMgr.Instance.CreateBonusAt(new Vector3(-300 + 300 * i, -100, 0), (Skill)Random.Range((int)Skill.AJUST, (int)Skill.COLORERASE + 1));
        }
        else if (skillId == 23)
            SkillBonusMgr.Instance.CastSkill(Skill.ERASE2, pos);
        else if (skillId == 1)
            SkillBonusMgr.Instance.CastSkill(Skill.FROZEN, pos);
        else if (skillId == 2)
        {
            ExplosionMgr.Instance.MakeFireBombPar();
            MonsterListMgr.Instance.ClearFront(MonsterListMgr.Instance.GetMyList().Count);
        }
        else if (skillId == 9)
            SkillBonusMgr.Instance.CastSkill(Skill.AJUST, pos);
    }

    /// <summary>Tutorial mode: the timer waits while a tutorial leads.</summary>
    public void TutorialCD(bool on)
    {
        isTutorial = on;
    }

    public void HideCannonSkill(bool hide)
    {
        skillShower.gameObject.SetActive(!hide);
    }

    /// <summary>The cannon's skill shower was tapped: a full charge loads the cannon's skill.</summary>
    public void OnSkillShower()
    {
        ShootPoint.Instance.OnButtonPressed();
        if (ShootPoint.Instance.UseCannonSkill())
            skillShower.OnTutorialUse();
    }

    /// <summary>The reminder arrow at a position, pointing out the skill button.</summary>
    public void ShowSkillButtonReminder(Vector3 pos)
    {
        skillButtonReminder.SetActive(true);
        skillButtonReminder.transform.position = pos;
    }

    /// <summary>The reminder arrow moves onto the skill button it showed, then goes.</summary>
    public void MoveSkillButtonReminder()
    {
        if (skillButton != null && skillButton.Length > 0)
            skillButtonReminder.transform.position = skillButton[0].transform.position;
        Invoke("HideSkillButtonReminder", 0.3f);
    }

    void HideSkillButtonReminder()
    {
        skillButtonReminder.SetActive(false);
    }

    /// <summary>Hides the ring run's ball row.</summary>
    public void OnDisBallShower()
    {
        ballShower.gameObject.SetActive(false);
    }

    /// <summary>The in-game menu: the chain waits while it is open.</summary>
    public void OnMenuButton()
    {
        ShootPoint.Instance.OnButtonPressed();
        menuPanel.SetActive(true);
        MonsterListMgr.Instance.Pause = true;
    }

    /// <summary>Closes the menu and goes on playing.</summary>
    public void OnContinueButton()
    {
        ShootPoint.Instance.OnButtonPressed();
        menuPanel.SetActive(false);
        MonsterListMgr.Instance.Pause = false;
    }

    /// <summary>Leaves the level for the map.</summary>
    public void OnQuitButton()
    {
        Application.LoadLevel("LevelChooseScene");
    }

    /// <summary>The win screen: the stars, the details, and the friend passed if there is one.</summary>
    public void ShowWin(int score, int star, PlayerFriend passed)
    {
        winPanel.SetActive(true);
        for (int i = 0; i < winStars.Length; i++)
            winStars[i].gameObject.SetActive(i < star);
        detailPanel.SetUp(score, ScoreMgr.Instance.GetGold(), score / 100);
        if (passed != null)
        {
            overFriendPanel.gameObject.SetActive(true);
            overFriendPanel.SetUp(passed.Name, passed.Score, passed.Rank, passed.PlayerId);
        }
    }

    public void HideLost()
    {
        lostPanel.SetActive(false);
    }

    /// <summary>The lost screen, with the missions' state.</summary>
    public void ShowLost()
    {
        lostPanel.SetActive(true);
        lostShower.SetUp();
    }
}
