using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The chain: the balls on the level's path in path order (0 = front, the one furthest along).
/// The pusher at the tail moves on at the chain's speed and pushes the balls it touches; a gap
/// whose two sides have one kind closes by the front part rolling back. A shot ball joins the
/// chain where it hits it, and three or more touching balls of one kind are cleared and scored.
/// </summary>
public class MonsterListMgr : SingletonDestroyable<MonsterListMgr>
{
    public Monster monsterPrefab;

    /// <summary>Steps a second; LevelConfig sets it from the stage.</summary>
    public float speed = 30f;
    /// <summary>While the first balls roll in, the chain moves this many times faster.</summary>
    public float speedUpRate = 8f;
    /// <summary>The speed-up ends when the front ball passes this part of the path.</summary>
    public float speedUpPart = 0.3f;
    /// <summary>Steps a second at which the front part of a gap rolls back.</summary>
    public float backSpeed = 300f;
    /// <summary>Points for each cleared ball, times the combo.</summary>
    public int ballScore = 10;

    List<Monster> myList = new List<Monster>();

    bool isSpeedUp = true;
    bool pause;
    bool frozenByTutorial;
    float frozenTime;
    float slowFactor = 1f;
    float slowTarget = 1f;
    float slowRamp;
    float slowTime;
    float restTime;
    int combo;
    bool isOver;
    bool ringOver;

    public static MonsterListMgr Instance
    {
        get { return (MonsterListMgr)mInstance; }
        set { mInstance = value; }
    }

    public List<Monster> GetMyList()
    {
        return myList;
    }

    /// <summary>Swaps in another chain (a ring round's balls); the balls keep their own steps.</summary>
    public void ChangeMyList(List<Monster> list)
    {
        // A ring round over (the ring run's next round, or the endless level's path again): the
        // balls left of it, shots that joined the ring among them, go.
        if (ringOver)
        {
            foreach (Monster m in myList.ToArray())
            {
                if (!list.Contains(m))
                    m.SelfDespawn();
            }
        }
        myList = new List<Monster>(list);
        ringOver = false;
        if (LevelMgr.Instance.IsRing)
            isSpeedUp = false;
        foreach (Monster m in myList)
        {
            m.myState = MonsterState.MOVING;
            m.SetStep(m.GetStep());
        }
    }

    /// <summary>The colours left in the chain, or every colour of the stage when none is left.</summary>
    public List<int> GetShootableMonster()
    {
        List<int> kinds = new List<int>();
        foreach (Monster m in myList)
        {
            if (UtilAlgorithm.IsNormalBird(m.GetKind()) && !kinds.Contains(m.GetKind()))
                kinds.Add(m.GetKind());
        }
        if (kinds.Count == 0)
        {
            for (int i = 1; i <= MonsterCreator.Instance.NumKinds; i++)
                kinds.Add(i);
        }
        return kinds;
    }

    public bool IsSpeedUp
    {
        get { return isSpeedUp; }
    }

    public bool Pause
    {
        get { return pause; }
        set { pause = value; }
    }

    /// <summary>Whether the chain stands still: paused, frozen, or over.</summary>
    public bool IsStopped
    {
        get { return pause || frozenByTutorial || frozenTime > 0 || restTime > 0 || isOver; }
    }

    public bool IsFrozen
    {
        get { return frozenByTutorial || frozenTime > 0; }
    }

    /// <summary>The first balls are still being pushed in (the speed-up).</summary>
    public bool IsPushingBall()
    {
        return isSpeedUp;
    }

    public void OnFrozenByTutorial()
    {
        frozenByTutorial = true;
    }

    public void DisFrozen()
    {
        frozenByTutorial = false;
    }

    public void OnFrozen(float seconds)
    {
        frozenTime = Mathf.Max(frozenTime, seconds);
        ExplosionMgr.Instance.PlayIce(true);
    }

    /// <summary>The chain slows to factor of its speed over rampTime seconds, for duration seconds.</summary>
    public void OnSlow(float factor, float rampTime, float duration)
    {
        slowTarget = factor;
        slowRamp = rampTime;
        slowTime = duration;
    }

    /// <summary>The AJUST skill: the chain's colour balls, as they are at the cast (the chain goes on
    /// changing while they are recoloured), are recoloured in pairs of two colours.</summary>
    public void OnAjustBird()
    {
        BirdAjuster ajuster = GetComponent<BirdAjuster>();
        if (!ajuster.IsAjusting)
            ajuster.ReTideBirds(new List<Monster>(myList));
    }

    int clearedAll;

    /// <summary>
    /// What a clear leaves where it happened: a coin for a combo, gold on a gold stage, time on a
    /// stage with a timer (outside the normal levels), and the stage's pickups due by now.
    /// </summary>
    void Drop(Vector3 pos, int cleared)
    {
        if (combo > 1)
        {
            ExplosionMgr.Instance.MakeCoins(pos, 1, combo - 1);
            ExplosionMgr.Instance.MakeComboPar(combo - 2, pos);
            ExplosionMgr.Instance.PlayNice();
        }
        if (LevelConfig.IsGoldStage)
            ExplosionMgr.Instance.MakeCoins(pos, cleared);
        if (GameStateController.Instance.NeedTiming)
            ExplosionMgr.Instance.MakeTimeAddPar(pos, cleared * 0.1f);
        foreach (StageBonus b in UtilAlgorithm.GetCurStage().Bonuses)
        {
            if (b.Cleared > clearedAll && b.Cleared <= clearedAll + cleared)
                SkillBonusMgr.Instance.CreateBonusAt(b.Pos, b.Skill);
        }
        clearedAll += cleared;
    }

    /// <summary>A boss's roar: the chain lurches forward by two balls.</summary>
    public void OnRoared()
    {
        if (myList.Count > 0 && !isOver)
            MoveTail(Monster.Size * 2);
    }

    /// <summary>The chain rests seconds, then rolls on, sped up when speedUp is above 0.</summary>
    public void WaveRest(int seconds, int speedUp)
    {
        restTime = seconds;
        isSpeedUp = speedUp > 0;
    }

    /// <summary>
    /// Gives the balls the kinds of the list, read from its end: first the balls already in
    /// the chain from the front, then the balls still to come.
    /// </summary>
    public void SetRemoveListForTutorial(List<int> kinds)
    {
        List<int> left = new List<int>(kinds);
        for (int i = 0; i < myList.Count; i++)
        {
            if (left.Count == 0)
            {
                for (int j = myList.Count - 1; j >= i; j--)
                    myList[j].SelfDespawn();
                break;
            }
            myList[i].SetKind(left[left.Count - 1]);
            left.RemoveAt(left.Count - 1);
        }
        MonsterCreator.Instance.SetQueue(left);
    }

    /// <summary>Clears count balls from the front.</summary>
    public void ClearFront(int count)
    {
        int n = 0;
        for (int i = 0; i < myList.Count && n < count; )
        {
            if (myList[i].GetKind() == UtilAlgorithm.PUSHKIND)
            {
                i++;
                continue;
            }
            ExplosionMgr.Instance.MakeBombExp(myList[i].transform.position);
            RemoveAt(i);
            n++;
        }
        ScoreMgr.Instance.AddScore(n * ballScore);
        GameStateController.Instance.OnCleared(0, n, combo);
        CheckCleared();
    }

    /// <summary>Ices count balls from the target backwards along the chain.</summary>
    public void OnIce(Monster target, int count)
    {
        int index = myList.IndexOf(target);
        if (index < 0)
            return;
        ExplosionMgr.Instance.MakeCrystalPar(target.transform.position);
        for (int i = index; i < myList.Count && i < index + count; i++)
        {
            if (myList[i].GetKind() != UtilAlgorithm.PUSHKIND)
                myList[i].SetSpecial(SpecialState.SHEILD);
        }
    }

    /// <summary>Won: the chain stops and the level ends won.</summary>
    public void OnGameWin()
    {
        if (isOver)
            return;
        isOver = true;
        GameStateController.Instance.OnWin();
    }

    /// <summary>Lost: the chain stops.</summary>
    public void OnGameLost()
    {
        isOver = true;
    }

    /// <summary>Brings a lost level back (bought time): the ten front balls go.</summary>
    public void OnRelife()
    {
        isOver = false;
        int n = Mathf.Min(10, myList.Count);
        for (int i = 0; i < n; i++)
        {
            if (myList[0].GetKind() == UtilAlgorithm.PUSHKIND)
                break;
            RemoveAt(0);
        }
    }

    /// <summary>After the ring run's fifth round the level ends with its score.</summary>
    void Start()
    {
        Messenger.AddListener("BallOver", OnGameWin);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BallOver", OnGameWin);
    }

    /// <summary>
    /// A ring round is over once its shots are spent or the ring is empty, no shot flies and no
    /// gap is closing: the endless level goes back to a normal path, a ring run reports the round
    /// and the balls left.
    /// </summary>
    void CheckRingOver()
    {
        if (!LevelMgr.Instance.IsRing || ringOver || isOver || !ShootPoint.Instance.IsRingShootOver(myList.Count == 0))
            return;
        for (int i = 0; i < myList.Count - 1; i++)
        {
            if (!Touching(i, i + 1) && myList[i].GetKind() == myList[i + 1].GetKind())
                return;
        }
        ringOver = true;
        if (LevelMgr.Instance.IsEndlessLevel())
            GameObject.Find("Scene").SendMessage("PathChange", false);
        else
            Messenger<int, int>.Broadcast("RingRoundOver", RingRunPathChanger.Round, myList.Count);
    }

    /// <summary>Drops a ball from the chain (when it goes back to its pool).</summary>
    public void Forget(Monster m)
    {
        myList.Remove(m);
    }

    /// <summary>A shot that hit nothing ends its combo.</summary>
    public void OnShotMissed(Monster m)
    {
        if (!m.IsEnemy)
            combo = 0;
    }

    void Update()
    {
        if (GameStateController.Instance.IsOver())
            return;
        float dt = UtilAlgorithm.GetDeltaTime();
        if (frozenTime > 0)
        {
            frozenTime -= dt;
            if (frozenTime <= 0)
                ExplosionMgr.Instance.PlayIce(false);
        }
        if (restTime > 0)
            restTime -= dt;
        UpdateSlow(dt);
        CheckRingOver();
        if (IsStopped)
            return;
        float v = speed * slowFactor * (isSpeedUp ? speedUpRate : 1f);
        foreach (Monster m in myList)
        {
            if (m.IsSlowed)
            {
                v *= 0.5f;
                break;
            }
        }
        MoveTail(v * dt);
        CloseGaps(dt);
        if (isSpeedUp && (myList.Count == 0 || myList[0].GetStep() > LevelMgr.Instance.GetPathLength() * speedUpPart
            || !MonsterCreator.Instance.HasNext()))
        {
            isSpeedUp = false;
        }
        if (myList.Count > 0 && myList[0].GetStep() >= LevelMgr.Instance.GetPathLength())
        {
            isOver = true;
            GameStateController.Instance.OnLost();
        }
    }

    void UpdateSlow(float dt)
    {
        if (slowTime > 0)
        {
            slowTime -= dt;
            if (slowTime <= 0)
                slowTarget = 1f;
        }
        if (slowFactor != slowTarget)
        {
            float rate = slowRamp > 0 ? dt / slowRamp : 1f;
            slowFactor = Mathf.MoveTowards(slowFactor, slowTarget, rate);
        }
    }

    /// <summary>
    /// The tail moves on by distance and pushes every ball it touches; new balls roll in at the
    /// path's start as there is room.
    /// </summary>
    void MoveTail(float distance)
    {
        if (myList.Count > 0)
        {
            Monster tail = myList[myList.Count - 1];
            tail.SetStep(tail.GetStep() + distance);
        }
        Push();
        while (MonsterCreator.Instance.HasNext() && !LevelMgr.Instance.IsRing
            && (myList.Count == 0 || myList[myList.Count - 1].GetStep() >= 0))
        {
            float step = myList.Count == 0 ? 0 : myList[myList.Count - 1].GetStep() - Monster.Size;
            Monster m = Spawn(MonsterCreator.Instance.Next());
            m.SetStep(step);
            myList.Add(m);
            if (!MonsterCreator.Instance.HasNext())
                CheckCleared();
        }
    }

    public Monster Spawn(int kind)
    {
        Monster m = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
        m.myState = MonsterState.MOVING;
        m.PathIndex = 0;
        m.SetKind(kind);
        m.SetSpecial(SpecialState.NULL);
        m.IsEnemy = false;
        return m;
    }

    /// <summary>Each ball is at least one ball ahead of the one behind it.</summary>
    void Push()
    {
        for (int i = myList.Count - 2; i >= 0; i--)
        {
            float min = myList[i + 1].GetStep() + Monster.Size;
            if (myList[i].GetStep() < min)
                myList[i].SetStep(min);
        }
    }

    bool Touching(int front, int back)
    {
        return myList[front].GetStep() - myList[back].GetStep() <= Monster.Size + 0.5f;
    }

    /// <summary>
    /// A gap with one kind on both sides closes: the part in front rolls back, and when the two
    /// touch, the balls match again (a combo).
    /// </summary>
    void CloseGaps(float dt)
    {
        for (int i = 0; i < myList.Count - 1; i++)
        {
            if (Touching(i, i + 1) || myList[i].GetKind() != myList[i + 1].GetKind()
                || !UtilAlgorithm.IsNormalBird(myList[i].GetKind()))
            {
                continue;
            }
            float back = Mathf.Min(backSpeed * dt, myList[i].GetStep() - myList[i + 1].GetStep() - Monster.Size);
            for (int j = 0; j <= i; j++)
                myList[j].SetStep(myList[j].GetStep() - back);
            if (Touching(i, i + 1))
            {
                combo++;
                CheckMatch(i);
            }
            return;
        }
    }

    /// <summary>
    /// Whether the flying ball touches a ball of the chain; an enemy's or the player's shot then
    /// joins the chain beside it, on the side it came from.
    /// </summary>
    public bool CheckHit(Monster shot)
    {
        if (isOver)
            return false;
        Vector3 p = shot.transform.position;
        p.z = 0;
        for (int i = 0; i < myList.Count; i++)
        {
            Vector3 q = myList[i].transform.position;
            q.z = 0;
            if (Vector3.SqrMagnitude(p - q) >= Monster.Size * Monster.Size)
                continue;
            OnHit(shot, i);
            return true;
        }
        return false;
    }

    void OnHit(Monster shot, int i)
    {
        Monster hit = myList[i];
        if (hit.Special == SpecialState.EAT)
        {
            hit.SetSpecial(SpecialState.NULL);
            shot.SelfDespawn();
            return;
        }
        if (!shot.IsEnemy)
            combo = 1;
        if (shot.GetKind() == ShootPoint.COLORERASEKIND || shot.GetKind() == ShootPoint.STRONGCOLORERASEKIND)
        {
            ColorErase(i, shot.GetKind() == ShootPoint.STRONGCOLORERASEKIND);
            shot.SelfDespawn();
            return;
        }
        if (shot.GetKind() == ShootPoint.ELCKIND)
        {
            Erase(i, shot.ElcCount);
            shot.SelfDespawn();
            return;
        }
        if (shot.GetKind() == ShootPoint.ANYKIND)
            shot.SetKind(UtilAlgorithm.IsNormalBird(hit.GetKind()) ? hit.GetKind() : UtilAlgorithm.GetRandomKind());
        Vector3 ahead = LevelMgr.Instance.GetPosByStep(hit.GetStep() + Monster.Size / 2, hit.PathIndex);
        Vector3 behind = LevelMgr.Instance.GetPosByStep(hit.GetStep() - Monster.Size / 2, hit.PathIndex);
        Vector3 p = shot.transform.position;
        ahead.z = behind.z = p.z;
        int index = i;
        float step = hit.GetStep();
        if (hit.GetKind() == UtilAlgorithm.PUSHKIND || Vector3.SqrMagnitude(p - ahead) < Vector3.SqrMagnitude(p - behind))
            step += Monster.Size;
        else
            index = i + 1;
        Insert(shot, index, step, hit.PathIndex);
        if (!shot.IsEnemy)
            CheckMatch(index);
    }

    /// <summary>Puts a ball into the chain at index, at step, pushing the balls ahead that it touches.</summary>
    public void Insert(Monster m, int index, float step, int path)
    {
        m.myState = MonsterState.MOVING;
        m.PathIndex = path;
        myList.Insert(index, m);
        m.SetStep(step);
        for (int i = index - 1; i >= 0; i--)
        {
            float min = myList[i + 1].GetStep() + Monster.Size;
            if (myList[i].GetStep() >= min)
                break;
            myList[i].SetStep(min);
        }
    }

    /// <summary>
    /// Clears the touching run of one kind around index when it holds three or more balls; an
    /// iced ball in it loses its ice and stays. Returns the balls cleared.
    /// </summary>
    public int CheckMatch(int index)
    {
        if (index < 0 || index >= myList.Count)
            return 0;
        int kind = myList[index].GetKind();
        if (kind == UtilAlgorithm.PUSHKIND)
            return 0;
        int first = index;
        while (first > 0 && myList[first - 1].GetKind() == kind && Touching(first - 1, first))
            first--;
        int last = index;
        while (last < myList.Count - 1 && myList[last + 1].GetKind() == kind && Touching(last, last + 1))
            last++;
        int count = last - first + 1;
        if (count < 3)
            return 0;
        Vector3 center = myList[index].transform.position;
        int cleared = 0;
        for (int i = last; i >= first; i--)
        {
            if (myList[i].Special == SpecialState.SHEILD)
            {
                myList[i].SetSpecial(SpecialState.NULL);
                ExplosionMgr.Instance.PlayIceBreakPar(myList[i].transform.position);
                continue;
            }
            ExplosionMgr.Instance.MakeBirdExp(myList[i].transform.position, kind);
            RemoveAt(i);
            cleared++;
        }
        int score = cleared * ballScore * Mathf.Max(1, combo);
        ScoreMgr.Instance.AddScore(score);
        ScoreMgr.Instance.ShowScoreAt(center, score);
        GameStateController.Instance.OnCleared(kind, cleared, combo);
        Drop(center, cleared);
        // The balls burst like a bomb: a boss near them is bombed.
        if (BossMgr.HasBoss)
            BossMgr.Instance.CheckBombed(center);
        if (LevelMgr.Instance.IsRing && !LevelMgr.Instance.IsEndlessLevel())
            Messenger<int>.Broadcast("RingRoundComboed", cleared);
        CheckCleared();
        return cleared;
    }

    /// <summary>Erases count balls from index back along the chain, whatever their kinds (the electric ball).</summary>
    void Erase(int index, int count)
    {
        ExplosionMgr.Instance.MakeElectric(myList[index].transform.position);
        int cleared = 0;
        for (int i = Mathf.Min(index + count - 1, myList.Count - 1); i >= index; i--)
        {
            if (myList[i].GetKind() == UtilAlgorithm.PUSHKIND)
                continue;
            RemoveAt(i);
            cleared++;
        }
        ScoreMgr.Instance.AddScore(cleared * ballScore);
        GameStateController.Instance.OnCleared(0, cleared, combo);
        CheckCleared();
    }

    /// <summary>Clears every ball of the colour at index; strong, also those of the colours beside it.</summary>
    void ColorErase(int index, bool strong)
    {
        List<int> kinds = new List<int>();
        kinds.Add(myList[index].GetKind());
        if (strong && index > 0)
            kinds.Add(myList[index - 1].GetKind());
        if (strong && index < myList.Count - 1)
            kinds.Add(myList[index + 1].GetKind());
        kinds.Remove(UtilAlgorithm.PUSHKIND);
        ExplosionMgr.Instance.MakeColorEraseExp(myList[index].transform.position, myList[index].GetKind());
        int cleared = 0;
        for (int i = myList.Count - 1; i >= 0; i--)
        {
            if (kinds.Contains(myList[i].GetKind()))
            {
                RemoveAt(i);
                cleared++;
            }
        }
        ScoreMgr.Instance.AddScore(cleared * ballScore);
        GameStateController.Instance.OnCleared(0, cleared, combo);
        CheckCleared();
    }

    void RemoveAt(int i)
    {
        Monster m = myList[i];
        myList.RemoveAt(i);
        m.SelfDespawn();
    }

    /// <summary>
    /// No colour ball left and none to come: the wave is over; the pusher goes, and the level
    /// is won unless another wave follows.
    /// </summary>
    void CheckCleared()
    {
        if (isOver || MonsterCreator.Instance.HasNext())
            return;
        foreach (Monster m in myList)
        {
            if (m.GetKind() != UtilAlgorithm.PUSHKIND)
                return;
        }
        for (int i = myList.Count - 1; i >= 0; i--)
            RemoveAt(i);
        if (MonsterCreator.Instance.NextWave())
        {
            isSpeedUp = true;
            if (LevelMgr.Instance.IsEndlessLevel())
                GameObject.Find("Scene").SendMessage("PathChange", true);
            return;
        }
        OnGameWin();
    }
}
