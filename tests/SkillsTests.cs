/*
 * Drives whole levels through the game's own managers to check what each skill, pickup, effect and
 * skill button does to the ball chain, the shooter, the timer and the stored items. Each test runs
 * inside Host.Capture. Most start with StartLevel, which loads a level with a chosen chain of
 * kinds and runs five seconds of frames. They then cast skills with Cast or press buttons with
 * Tap, advance time with Program.Frames, and read the chain back through Chain and Front. Time
 * moves only through Program.Frames, so the durations asserted below are simulated seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillsTests
{
    /// <summary>
    /// Builds the chain list from the given kinds followed by alternating kinds 2 and 3, up to 30
    /// balls. It then appends PUSHKIND and reverses the list before handing it over. For
    /// StartLevel("2", 1, 1) the list is 1,1,2,3,2,3,... (30 balls) then PUSHKIND, reversed to
    /// PUSHKIND,...,3,2,1,1. The tests below shoot at Chain()[0] or [1] and expect the given kinds
    /// there in order. More than 30 kinds makes Enumerable.Range throw, because its count would be
    /// negative.
    /// </summary>
    static void StartLevel(string level, params int[] kinds)
    {
        Host.FreshStart();
        Scenes.Register();
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
        List<int> list = kinds.Concat(Enumerable.Range(0, 30 - kinds.Length).Select(i => 2 + i % 2)).ToList();
        list.Add(UtilAlgorithm.PUSHKIND);
        list.Reverse();
        MonsterListMgr.Instance.SetRemoveListForTutorial(list);
        Program.Frames(5f);
    }

    /// <summary>
    /// Each call reads the live list again, so a count taken before a clear does not follow later
    /// changes.
    /// </summary>
    static List<Monster> Chain() { return MonsterListMgr.Instance.GetMyList(); }

    /// <summary>
    /// The head's path step. Two readings one second apart give the chain's speed, and equal
    /// readings mean the chain has stopped.
    /// </summary>
    static float Front() { return Chain()[0].GetStep(); }

    /// <summary>A finger lifted over a world point (the game camera shows 960 x 640 units around 0).</summary>
    static void TouchAt(Vector3 p) { FingerGestures.Touch(p.x + 480, p.y + 320); }

    /// <summary>
    /// Every cast here is at the origin. ERASE2 and COLORERASE get their target from a TouchAt made
    /// after the cast.
    /// </summary>
    static void Cast(Skill skill) { SkillBonusMgr.Instance.CastSkill(skill, Vector3.zero); }

    /// <summary>
    /// Counts only the active children of the named object; inactive ones are left out.
    /// </summary>
    static int Spawned(string pool)
    {
        return GameObject.Find(pool).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
    }

    /// <summary>
    /// Unlike StartLevel, this makes no FreshStart, Register or prepared-chain calls, so it reloads
    /// a level within the same session.
    /// </summary>
    static void Load(string level, float seconds = 1f)
    {
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
        Program.Frames(seconds);
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive path, so a hidden button makes
    /// .transform throw NullReferenceException.
    /// </summary>
    static Transform Button(int i) { return GameObject.Find("UIRoot/Camera/Panel/SkillButton" + i).transform; }

    static string Num(int i) { return Button(i).Find("Num").GetComponent<UILabel>().text; }

    /// <summary>
    /// Sends OnClick straight to the button, so its handler runs at once with no frames passing.
    /// </summary>
    static void Tap(int i) { Button(i).gameObject.SendMessage("OnClick"); }

    /// <summary>The effects of that prefab the BombExp pool has made.</summary>
    static int Fx(string prefab) { return GameObject.Find("BombExp").transform.Cast<Transform>().Count(t => t.name.StartsWith(prefab)); }

    [Fact]
    public void SlowFrozenAndEraseActOnTheChainForTheCannonsTime()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            // The speed baseline is the head's step gain over one second before any skill.
            float f = Front();
            Program.Frames(1f);
            float speed = Front() - f;
            // SLOW is measured over its second second: the head must cover 40 to 60 percent of the
            // baseline distance.
            Cast(Skill.SLOW);
            Program.Frames(1f);
            f = Front();
            Program.Frames(1f);
            Assert.InRange(Front() - f, speed * 0.4f, speed * 0.6f);
            // Five seconds later, the chain must be back within 10 percent of the baseline speed.
            Program.Frames(5f);
            f = Front();
            Program.Frames(1f);
            Assert.InRange(Front() - f, speed * 0.9f, speed * 1.1f);

            // FROZEN holds the head still for at least 9.8 seconds and releases it by 10.3.
            Cast(Skill.FROZEN);
            f = Front();
            Program.Frames(9.8f);
            Assert.Equal(f, Front());
            Program.Frames(0.5f);
            Assert.True(Front() > f);
            // With the first cannon at level 3, the same skill holds for at least 11.8 seconds.
            Player.Instance.PlayerCannonList[0].Level = 3;
            Cast(Skill.FROZEN);
            f = Front();
            Program.Frames(11.8f);
            Assert.Equal(f, Front());

            // ERASE takes the first ten balls, so the eleventh ball, kept by reference, becomes
            // the head.
            int count = Chain().Count;
            Monster eleventh = Chain()[10];
            Cast(Skill.ERASE);
            Assert.Equal(count - 10, Chain().Count);
            Assert.Same(eleventh, Chain()[0]);
        });
    }

    [Fact]
    public void AjustRecoloursTheChainInPairsUpToItsLastBall()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            // The chain is paused before the snapshot so the copied list stays the chain that gets
            // recoloured.
            MonsterListMgr.Instance.Pause = true;
            List<Monster> balls = Chain().ToList();
            // Kind 4 on the last ball checks that the recolouring reaches the tail. Afterwards
            // every ball must be a normal kind from 1 to 3.
            balls[balls.Count - 1].SetKind(4);
            Cast(Skill.AJUST);
            Program.Frames(2f);
            int[] kinds = balls.Select(m => m.GetKind()).Where(UtilAlgorithm.IsNormalBird).ToArray();
            Assert.Equal(balls.Count, kinds.Length);
            // Exactly two kinds remain, and neighbours 0-1, 2-3 and so on match. With an odd
            // count, the last ball is unpaired.
            Assert.Equal(2, kinds.Distinct().Count());
            Assert.All(kinds, k => Assert.InRange(k, 1, 3));
            for (int i = 0; i + 1 < kinds.Length; i += 2)
                Assert.Equal(kinds[i], kinds[i + 1]);
        });
    }

    [Fact]
    public void AjustCastWhileTheChainRollsInComesToItsEnd()
    {
        Host.Capture(() =>
        {
            Host.FreshStart();
            Scenes.Register();
            // This skips StartLevel's five seconds, so the cast lands one second in while the
            // chain is still entering. Three seconds later the ajuster must have finished.
            Load("1", 1f);
            Cast(Skill.AJUST);
            Program.Frames(3f);
            Assert.False(MonsterListMgr.Instance.GetComponent<BirdAjuster>().IsAjusting);
        });
    }

    [Fact]
    public void SkillsLoadTheShootersNextBall()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            MonsterListMgr.Instance.Pause = true;
            // COLORCHANGE sets the shooter's current kind to the head ball's kind, read at once.
            Cast(Skill.COLORCHANGE);
            Assert.Equal(Chain()[0].GetKind(), ShootPoint.Instance.GetNowKind());
            int count = Chain().Count;
            // FIRE adds exactly one ball to the paused chain within a second.
            Cast(Skill.FIRE);
            Program.Frames(1f);
            Assert.Equal(count + 1, Chain().Count);

            count = Chain().Count;
            // A touch on ball 2 after ERASE2 removes three balls.
            Cast(Skill.ERASE2);
            TouchAt(Chain()[2].transform.position);
            Program.Frames(1f);
            Assert.Equal(count - 3, Chain().Count);

            Cast(Skill.COLORERASE);
            // The kind is read before the touch because ball 2 itself is removed with every other
            // ball of its kind.
            int kind = Chain()[2].GetKind();
            TouchAt(Chain()[2].transform.position);
            Program.Frames(1f);
            Assert.DoesNotContain(Chain(), m => m.GetKind() == kind);
        });
    }

    [Fact]
    public void AClearLeavesTheStagesPickupAndAShotCollectsIt()
    {
        Host.Capture(() =>
        {
            // The chain starts 1,1, so a kind 1 shot at the head makes three of a kind, and that
            // clear leaves the stage's pickup.
            StartLevel("2", 1, 1);
            Assert.Equal(0, SkillBonusMgr.Instance.GetNumBonus());
            ShootPoint.Instance.SetNowKind(1);
            TouchAt(Chain()[0].transform.position);
            Program.Frames(1f);
            Assert.Equal(1, SkillBonusMgr.Instance.GetNumBonus());
            // A shot toward (0, 300) collects the pickup. The head then stays put for five
            // seconds.
            TouchAt(new Vector3(0, 300, 0));
            Program.Frames(1f);
            Assert.Equal(0, SkillBonusMgr.Instance.GetNumBonus());
            float f = Front();
            Program.Frames(5f);
            Assert.Equal(f, Front());
        });
    }

    [Fact]
    public void PickupsAreStoredOrTimeOutAndClearAllRemovesEveryOne()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            // After 1.5 seconds, the SLOW pickup at (0, -100) has gone into the player's skill
            // count while the FROZEN one remains. Seven seconds later that one has timed out too.
            SkillBonusMgr.Instance.CreateBonusAt(new Vector3(0, -100, 0), Skill.SLOW);
            SkillBonusMgr.Instance.CreateBonusAt(new Vector3(200, -100, 0), Skill.FROZEN);
            Program.Frames(1.5f);
            Assert.Equal(1, Player.Instance.GetSkillCount(Skill.SLOW));
            Assert.Equal(1, SkillBonusMgr.Instance.GetNumBonus());
            Program.Frames(7f);
            Assert.Equal(0, SkillBonusMgr.Instance.GetNumBonus());

            // Four AJUST pickups made with the extra true flag must be gone 0.1 seconds after
            // ClearAllBonus, both from the count and as active SkillBonus objects.
            for (int i = 0; i < 4; i++)
                SkillBonusMgr.Instance.CreateBonusAt(new Vector3(100 * i, -100, 0), Skill.AJUST, true);
            SkillBonusMgr.Instance.ClearAllBonus();
            Program.Frames(0.1f);
            Assert.Equal(0, SkillBonusMgr.Instance.GetNumBonus());
            Assert.DoesNotContain(Engine.SceneObjects(), g => g.activeInHierarchy && g.GetComponent<SkillBonus>() != null);
        });
    }

    [Fact]
    public void CoinsScoreAndChargeTimeBonusesAddSecondsAndEffectsGoBack()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            int score = ScoreMgr.Instance.GetScore();
            // After three seconds, this coin call has added exactly 500 to the score and left
            // SkillProg at 19.
            ExplosionMgr.Instance.MakeCoins(Chain()[0].transform.position, 1, 2);
            Program.Frames(3f);
            Assert.Equal(score + 500, ScoreMgr.Instance.GetScore());
            Assert.Equal(19f, ShootPoint.Instance.SkillProg);
            // On level 1 a time bonus leaves no active object tagged TimeAddBonus. On level -2
            // further down it adds time.
            ExplosionMgr.Instance.MakeTimeAddPar(Vector3.zero, 5);
            Assert.DoesNotContain(Engine.SceneObjects(), g => g.activeInHierarchy && g.tag == "TimeAddBonus");

            ExplosionMgr.Instance.ShowGoldCoinEffect(Vector3.zero);
            ExplosionMgr.Instance.FlashOfLightEffect();
            ExplosionMgr.Instance.DispGoldCoin();
            ExplosionMgr.Instance.MakeTimeVFXPar();
            // The TimeAddVFX is gone within 1.1 seconds. The two active BonusPool objects drop to
            // one by 2.2 seconds and to none by 3.2.
            System.Func<bool> vfx = () => Engine.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<TimeAddVFX>() != null);
            Assert.True(vfx());
            Assert.Equal(2, Spawned("BonusPool"));
            Program.Frames(1.1f);
            Assert.False(vfx());
            Program.Frames(1.1f);
            Assert.Equal(1, Spawned("BonusPool"));
            Program.Frames(1f);
            Assert.Equal(0, Spawned("BonusPool"));

            Transform gold = ((GameObject)Resources.Load("Prefabs/Skills")).transform.Find("gold");
            // A gold coin spawned by hand and given a target reaches (1, 1, 0) within a second and
            // is no longer spawned in GoldPool.
            MakeGold coin = PoolManager.Pools["GoldPool"].Spawn(gold).GetComponent<MakeGold>();
            coin.Init(new Vector3(1, 1, 0));
            Program.Frames(1f);
            Assert.True(Vector3.Distance(new Vector3(1, 1, 0), coin.transform.position) < 0.01f);
            Assert.False(PoolManager.Pools["GoldPool"].IsSpawned(coin.transform));

            // Five seconds are added, then 1.5 seconds pass while the clock runs down. Left time
            // therefore lies between left + 3.5 and left + 5, and the 3.4 lower bound leaves 0.1
            // of slack.
            StartLevel("-2");
            float left = GameStateController.Instance.GetLeftTime();
            ExplosionMgr.Instance.MakeTimeAddPar(Vector3.zero, 5);
            Program.Frames(1.5f);
            Assert.InRange(GameStateController.Instance.GetLeftTime(), left + 3.4f, left + 5f);
        });
    }

    [Fact]
    public void PlayerToolAnswersFromTheLoadoutAndTheCatalogue()
    {
        // Runs outside Host.Capture with no level loaded, reading PlayerTool straight after
        // FreshStart.
        Host.FreshStart();
        // Without the item, AddSkillNum changes nothing. Once item 11 is added with amount 1,
        // adding 2 gives 3, so item 11 carries ERASE's count.
        Assert.Null(PlayerTool.GetPlayerItemBySkill(Skill.ERASE));
        PlayerTool.AddSkillNum(Skill.ERASE, 2);
        Assert.Equal(0, PlayerTool.GetSkillNum(Skill.ERASE));
        Player.Instance.AddPlayerGameItem(11, 1);
        PlayerTool.AddSkillNum(Skill.ERASE, 2);
        Assert.Equal(3, PlayerTool.GetSkillNum(Skill.ERASE));
        // GetBuffDelta gives 0.5 for ERASE and 0 for FROZEN. Item 2 exists and item 9 does not,
        // and an unknown cannon id gives null.
        Assert.Equal(0.5f, PlayerTool.GetBuffDelta(Skill.ERASE));
        Assert.Equal(0f, PlayerTool.GetBuffDelta(Skill.FROZEN));
        Assert.True(PlayerTool.HasItem(2));
        Assert.False(PlayerTool.HasItem(9));
        Assert.Equal(0.05f, PlayerTool.GetLevelScoreAdd(2));
        Assert.Equal(2, PlayerTool.GetCannonById(2).Id);
        Assert.Null(PlayerTool.GetCannonById(99));
    }

    [Fact]
    public void OwnedSkillItemsReachTheButtonsCappedAndAUseIsKept()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            // With no item owned, button 0 leaves the chain unfrozen.
            Tap(0);
            Assert.False(MonsterListMgr.Instance.IsFrozen);
            // Five each of items 10, 11 and 12 show as 3, 3 and 1 after a reload, so the labels
            // are capped while the stored amount stays 5.
            Player.Instance.GetPlayerDao().StarBonus(Player.Instance, new Dictionary<int, int> { { 10, 5 }, { 11, 5 }, { 12, 5 } });
            Load("1");
            Assert.Equal("3 3 1", Num(0) + " " + Num(1) + " " + Num(2));
            // One use takes the label from 3 to 2 and the stored amount from 5 to 4, and
            // Host.Restart reads back 4.
            Tap(0);
            Assert.Equal("2", Num(0));
            Host.Restart();
            Assert.Equal(4, Player.Instance.GetPlayerItem(10).Amount);
        });
    }

    [Fact]
    public void TheButtonsFreezeTheChainAndTimerClearThePathAndAjust()
    {
        Host.Capture(() =>
        {
            StartLevel("-2");
            foreach (int item in new[] { 10, 11, 12 })
                Player.Instance.AddPlayerGameItem(item, 1);
            // Button 0 stops both the head and the level timer for at least 9.8 seconds, and the
            // chain moves again by 10.3.
            float f = Front(), left = GameStateController.Instance.GetLeftTime();
            Tap(0);
            Program.Frames(9.8f);
            Assert.Equal(f, Front());
            Assert.Equal(left, GameStateController.Instance.GetLeftTime());
            Program.Frames(0.5f);
            Assert.True(Front() > f);
            // Two seconds after button 2, balls 2 and 3 share a kind, one of the pairs ajust
            // makes.
            Tap(2);
            Program.Frames(2f);
            Assert.Equal(Chain()[2].GetKind(), Chain()[3].GetKind());
            // Button 1 leaves no normal ball, checked at once with no frames run.
            Tap(1);
            Assert.DoesNotContain(Chain(), m => UtilAlgorithm.IsNormalBird(m.GetKind()));
        });
    }

    [Fact]
    public void BallsClearedBySkillsCountTowardTheMission()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            // The mission label must read the number of balls the three skills removed, over 30;
            // for example "18/30" if 18 went.
            MonsterListMgr.Instance.Pause = true;
            int count = Chain().Count;
            Cast(Skill.ERASE);
            Cast(Skill.ERASE2);
            TouchAt(Chain()[2].transform.position);
            Program.Frames(1f);
            Cast(Skill.COLORERASE);
            TouchAt(Chain()[2].transform.position);
            Program.Frames(1f);
            Assert.Equal(count - Chain().Count + "/30", LevelConfig.Current.textList[0]);
        });
    }

    [Fact]
    public void Stage2sFrozenPickupHoldsTheChainThroughTheTutorial()
    {
        Host.Capture(() =>
        {
            Host.FreshStart();
            Scenes.StageTutorials = true;
            Scenes.Register();
            // Level 2 with stage tutorials runs eight seconds, then follows the tutorial's cannon
            // taps and its shot 10 steps before the head.
            Load("2", 8f);
            Vector3 cannon = ShootPoint.Instance.transform.position;
            TouchAt(cannon);
            Program.Frames(2f);
            TouchAt(LevelMgr.Instance.GetPosByStep(Front() - 10));
            Program.Frames(3f);
            TouchAt(cannon);
            Program.Frames(2f);
            // The guided shot, within the tutorial's 10 degrees of ball 4, through the FROZEN pickup.
            TouchAt(new Vector3(-294, 260, 0));
            Program.Frames(3f);
            // The FROZEN pickup hit by the guided shot keeps the head still for eight seconds.
            float f = Front();
            Program.Frames(8f);
            Assert.Equal(f, Front());
        });
    }

    [Fact]
    public void TheChainsAndSkillsEventsPlayTheirEffects()
    {
        Host.Capture(() =>
        {
            // The chain starts 2,1,1,2,2,2,3. A kind 1 shot at ball 1 clears three 1s, and closing
            // the gap joins four 2s, so 3 + 4 = 7 new birdPar effects and one combo.
            StartLevel("1", 2, 1, 1, 2, 2);
            int bird = Fx("birdPar"), elc = Fx("electricPar");
            ShootPoint.Instance.SetNowKind(1);
            TouchAt(Chain()[1].transform.position);
            Program.Frames(1f);
            Assert.Equal(bird + 7, Fx("birdPar"));
            Assert.Equal(1, Fx("comboPar0"));
            // ERASE2 on ball 2 adds one electricPar, and COLORERASE on the next ball 2 makes the
            // first colorErasePar.
            Cast(Skill.ERASE2);
            TouchAt(Chain()[2].transform.position);
            Cast(Skill.COLORERASE);
            Program.Frames(1f);
            TouchAt(Chain()[2].transform.position);
            Program.Frames(1f);
            Assert.Equal(elc + 1, Fx("electricPar"));
            Assert.Equal(1, Fx("colorErasePar"));
            // icePar plays while FROZEN lasts and has stopped 10.5 seconds later.
            Cast(Skill.FROZEN);
            Assert.True(ExplosionMgr.Instance.icePar.isPlaying);
            Program.Frames(10.5f);
            Assert.False(ExplosionMgr.Instance.icePar.isPlaying);
            Player.Instance.AddPlayerGameItem(11, 1);
            // Balls of positive kind are counted before the tap. Button 1 must make exactly that
            // many bombPar effects.
            int count = Chain().Count(m => m.GetKind() > 0);
            Tap(1);
            Assert.True(ExplosionMgr.Instance.fireBombPar.isPlaying);
            Assert.Equal(count, Fx("bombPar"));
        });
    }
}
