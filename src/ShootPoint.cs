using UnityEngine;

/// <summary>
/// The shooter: the ball ready to fire and the next one; a lifted finger fires the ready ball
/// toward the finger. A press on a button of the HUD holds the shooter, so the finger lifted from
/// the button fires nothing. The skill charge fills up to 100 from combos and coins.
/// </summary>
public class ShootPoint : SingletonDestroyable<ShootPoint>
{
    /// <summary>The special balls the skills load: electric (erases balls where it lands), any
    /// colour, and the colour bombs (clear every ball of the colour hit; the strong one also those
    /// of its neighbours).</summary>
    public const int ELCKIND = 7;
    public const int ANYKIND = 8;
    public const int COLORERASEKIND = 10;
    public const int STRONGCOLORERASEKIND = 11;

    public tk2dSprite nowSpr;
    public tk2dSprite nextSpr;
    /// <summary>The glow in the colour of the ready ball.</summary>
    public ColorChangeBall colorPar;
    /// <summary>Speed of a shot ball, in world units a second.</summary>
    public float shootSpeed = 1000f;
    /// <summary>Least time between two shots.</summary>
    public float shootCD = 0.25f;
    /// <summary>Charge a second at which the skill shower follows the charge target.</summary>
    public float progSpeed = 50f;
    /// <summary>Seconds the shooter stays stunned when a boss's bullet hits it.</summary>
    public float stunTime = 2f;

    int nowKind;
    int nextKind;
    int elcCount;
    bool isButtonPressed;
    float lastShootTime = -100f;
    float stunnedUntil = -100f;
    float skillProg;
    float skillTarget;
    /// <summary>The shots of the ring round still to fire, and those fired.</summary>
    System.Collections.Generic.List<int> ringShots = new System.Collections.Generic.List<int>();
    System.Collections.Generic.List<Monster> ringFired = new System.Collections.Generic.List<Monster>();

    public static ShootPoint Instance
    {
        get { return (ShootPoint)mInstance; }
        set { mInstance = value; }
    }

    void Start()
    {
        nowKind = UtilAlgorithm.GetRandomKind();
        nextKind = UtilAlgorithm.GetRandomKind();
        RefreshLook();
    }

    public int GetNowKind()
    {
        return nowKind;
    }

    public int GetNextKind()
    {
        return nextKind;
    }

    public void SetNowKind(int kind)
    {
        nowKind = kind;
        RefreshLook();
    }

    public void SetNextKind(int kind)
    {
        nextKind = kind;
        RefreshLook();
    }

    void RefreshLook()
    {
        if (nowSpr != null)
            nowSpr.SetSprite("b" + nowKind);
        if (nextSpr != null)
            nextSpr.SetSprite("b" + nextKind);
        if (colorPar != null)
            colorPar.ChangeToColor(nowKind);
    }

    /// <summary>After the chain changed: a loaded colour no longer in the chain is rolled again.</summary>
    public void RefreshMonster()
    {
        if (LevelMgr.Instance.IsRing)
        {
            LoadRingShots();
            return;
        }
        System.Collections.Generic.List<int> kinds = MonsterListMgr.Instance.GetShootableMonster();
        if (UtilAlgorithm.IsNormalBird(nowKind) && !kinds.Contains(nowKind))
            nowKind = UtilAlgorithm.GetRandomKind();
        if (UtilAlgorithm.IsNormalBird(nextKind) && !kinds.Contains(nextKind))
            nextKind = UtilAlgorithm.GetRandomKind();
        RefreshLook();
    }

    /// <summary>A ring round: the shooter fires the round's balls in turn, shown in the ball row.</summary>
    void LoadRingShots()
    {
        ringShots = new System.Collections.Generic.List<int>(MonsterCreator.Instance.RingShots);
        ringFired.RemoveAll(m => m.myState != MonsterState.FLYING);
        InGameUI.Instance.ballShower.gameObject.SetActive(true);
        InGameUI.Instance.ballShower.SetUp(ringShots);
        if (ringShots.Count > 0)
            nowKind = ringShots[0];
        if (ringShots.Count > 1)
            nextKind = ringShots[1];
        RefreshLook();
    }

    /// <summary>A ring shot fired: the ball row moves on; the shot after the ready one is next.</summary>
    void NextRingShot(Monster shot)
    {
        ringShots.Remove(shot.GetKind());
        ringFired.Add(shot);
        InGameUI.Instance.ballShower.AddIndex();
        if (ringShots.Count > 1)
            nextKind = ringShots[1];
        RefreshLook();
    }

    /// <summary>The ring round's shots still flying go, so none hits the next round's ring.</summary>
    public void ClearRingShoot()
    {
        foreach (Monster m in ringFired)
        {
            if (m.myState == MonsterState.FLYING)
                m.SelfDespawn();
        }
        ringFired.Clear();
    }

    /// <summary>The ring round's shots are spent (or the ring is empty) and none is flying.</summary>
    public bool IsRingShootOver(bool ringEmpty)
    {
        return (ringShots.Count == 0 || ringEmpty) && ringFired.TrueForAll(m => m.myState != MonsterState.FLYING);
    }

    /// <summary>Swaps the ready ball and the next one.</summary>
    public void OnChangeMonster()
    {
        int k = nowKind;
        nowKind = nextKind;
        nextKind = k;
        RefreshLook();
    }

    public void OnButtonPressed()
    {
        isButtonPressed = true;
    }

    public void CancelButtonPress()
    {
        isButtonPressed = false;
    }

    /// <summary>The world point under a screen point, as the game camera sees it.</summary>
    public static Vector3 ScreenToWorld(Vector2 screenPos)
    {
        Vector3 p = (Vector3)(screenPos - new Vector2(Screen.width / 2f, Screen.height / 2f));
        return p * (BackgroundHeightAdaption.CameraHeight * 2f / Screen.height);
    }

    /// <summary>Fires toward the lifted finger, unless a button of the HUD was pressed.</summary>
    public void OnFingerUp(FingerEvent e)
    {
        if (isButtonPressed)
        {
            isButtonPressed = false;
            return;
        }
        ShootTo(ScreenToWorld(e.Position));
    }

    bool CanShoot()
    {
        GameState state = GameStateController.Instance.GetGameState();
        return (state == GameState.RUN || state == GameState.RINGRUN)
            && (!LevelMgr.Instance.IsRing || ringShots.Count > 0)
            && Time.time - lastShootTime >= shootCD
            && Time.time >= stunnedUntil;
    }

    /// <summary>Fires the ready ball toward a world point; the next ball becomes ready.</summary>
    public Monster ShootTo(Vector3 target)
    {
        if (!CanShoot())
            return null;
        Vector3 dir = target - transform.position;
        dir.z = 0;
        if (dir.sqrMagnitude < 1f)
            return null;
        dir.Normalize();
        return Fire(dir);
    }

    Monster Fire(Vector3 dir)
    {
        lastShootTime = Time.time;
        Monster m = MonsterListMgr.Instance.Spawn(nowKind);
        m.ElcCount = nowKind == ELCKIND ? elcCount : 0;
        m.transform.position = transform.position;
        m.OnShoot(dir * shootSpeed);
        nowKind = nextKind;
        nextKind = UtilAlgorithm.GetRandomKind();
        if (LevelMgr.Instance.IsRing)
            NextRingShot(m);
        RefreshLook();
        SoundMgr.Instance.PlaySound("发射", false);
        return m;
    }

    /// <summary>The FIRE skill: the ready ball goes at once, straight at the chain's front ball.</summary>
    public void OnFire()
    {
        System.Collections.Generic.List<Monster> list = MonsterListMgr.Instance.GetMyList();
        if (list.Count == 0 || GameStateController.Instance.IsOver())
            return;
        Vector3 dir = list[0].transform.position - transform.position;
        dir.z = 0;
        dir.Normalize();
        Fire(dir);
    }

    /// <summary>The COLORCHANGE skill: the ready ball takes the colour of the chain's front ball.</summary>
    public void OnChange()
    {
        System.Collections.Generic.List<Monster> list = MonsterListMgr.Instance.GetMyList();
        if (list.Count > 0 && UtilAlgorithm.IsNormalBird(list[0].GetKind()))
            SetNowKind(list[0].GetKind());
    }

    /// <summary>The ERASE2 skill: the ready ball is an electric one that erases count balls where it lands.</summary>
    public void OnElc(int count)
    {
        elcCount = count;
        SetNowKind(ELCKIND);
    }

    /// <summary>The REPLACEBALL skill: the ready ball takes the colour of the ball it hits.</summary>
    public void OnAny()
    {
        SetNowKind(ANYKIND);
    }

    /// <summary>The COLORERASE skill: the ready ball is a colour bomb; strong, it also clears its neighbours' colours.</summary>
    public void OnColorErase(bool strong)
    {
        SetNowKind(strong ? STRONGCOLORERASEKIND : COLORERASEKIND);
    }

    /// <summary>Adds to the skill charge at once (100 = full).</summary>
    public void AddSkillProg(float amount)
    {
        skillProg = Mathf.Clamp(skillProg + amount, 0, 100);
        skillTarget = Mathf.Max(skillTarget, skillProg);
        ShowProg();
    }

    /// <summary>Adds to the charge the skill shower fills up to.</summary>
    public void AddSkillTarget(float amount)
    {
        skillTarget = Mathf.Clamp(skillTarget + amount, 0, 100);
    }

    public float SkillProg
    {
        get { return skillProg; }
    }

    void ShowProg()
    {
        if (InGameUI.Instance.skillShower != null)
            InGameUI.Instance.skillShower.SetShow(skillProg / 100f);
    }

    /// <summary>
    /// With a full charge, the cannon's skill (its lightning) loads an electric ball that erases
    /// five balls where it lands, and the charge starts again; false when the charge is not full.
    /// </summary>
    public bool UseCannonSkill()
    {
        if (skillProg < 100)
            return false;
        skillProg = skillTarget = 0;
        ShowProg();
        OnElc(5);
        return true;
    }

    /// <summary>A boss's roar shakes the shooter: the loaded balls change colours.</summary>
    public void OnRoll()
    {
        nowKind = UtilAlgorithm.GetRandomKind();
        nextKind = UtilAlgorithm.GetRandomKind();
        RefreshLook();
    }

    /// <summary>A boss's bullet stuns the shooter for a while; the shooter answers with a counter missile.</summary>
    public void ShootedByBoss()
    {
        stunnedUntil = Time.time + stunTime;
        ExplosionMgr.Instance.MakeCounterMissile(transform.position);
    }

    public bool IsStunned
    {
        get { return Time.time < stunnedUntil; }
    }

    void Update()
    {
        if (skillProg < skillTarget)
        {
            skillProg = Mathf.MoveTowards(skillProg, skillTarget, progSpeed * Time.deltaTime);
            ShowProg();
        }
    }
}
