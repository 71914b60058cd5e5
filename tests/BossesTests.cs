/*
 * Plays whole levels and checks the bosses, towers and ball physics by what shows on screen. Each
 * test runs inside Host.Capture and begins with StartLevel, which wipes saved data and in-memory
 * state before loading the stage. It then advances game time with Program.Frames and fires touches
 * at world points. The helpers read state back: Chain gives the monster list, One and All find
 * scene objects, and Stunned and Health read a boss's stun marker and the width of its health bar.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossesTests
{
    /// <summary>
    /// The order matters: FreshStart replaces the Player singleton, so the chapter and LevelToLoad
    /// are set only after it, and before LoadScene reads them. Levels above 6 are chapter 2, so "9"
    /// gives 2 and "6" gives 1; a level name that is not a number makes int.Parse throw.
    /// </summary>
    static void StartLevel(string level)
    {
        Host.FreshStart();
        Scenes.Register();
        Player.Instance.CurChapter = int.Parse(level) > 6 ? 2 : 1;
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
    }

    /// <summary>A touch aimed at a world point (the game camera shows world x, y at screen x + 480, y + 320).</summary>
    static void ShootAt(float x, float y)
    {
        // For example, world (-400, -180) becomes screen (80, 140).
        FingerGestures.Touch(x + 480, y + 320);
    }

    static List<Monster> Chain() { return MonsterListMgr.Instance.GetMyList(); }

    /// <summary>
    /// Single throws when the scene holds none or more than one object of the type, so the test
    /// fails on either case.
    /// </summary>
    static T One<T>() where T : Object { return ((T[])Object.FindSceneObjectsOfType(typeof(T))).Single(); }

    static T[] All<T>() where T : Object { return (T[])Object.FindSceneObjectsOfType(typeof(T)); }

    static bool Stunned(InGameBoss b) { return b.yunObj.activeSelf; }

    /// <summary>
    /// The width is a fraction of the bar, so full health is 1 and none is 0.
    /// </summary>
    static float Health(InGameBoss b) { return b.healthSpr.ClipRect.width; }

    [Fact]
    public void BadTowerFiresIntoTheChainEveryFiveSecondsAndItsFallWins()
    {
        Host.Capture(() =>
        {
            StartLevel("3");
            Program.Frames(4.5f);
            // Gives kinds 1, 2, 1, 2… to every ball but the last, so no two neighbours share a
            // kind; the last ball keeps its drawn kind.
            for (int i = 0; i < Chain().Count - 1; i++) Chain()[i].SetKind(i % 2 + 1);
            Program.Frames(2f);
            // At about 6.5 s the tower has fired once; five seconds later the chain holds a second
            // enemy.
            Assert.Equal(1, Chain().Count(m => m.IsEnemy));
            Program.Frames(5f);
            Assert.Equal(2, Chain().Count(m => m.IsEnemy));
            tk2dClippedSprite hp = One<BadTower>().mySlider;
            // Three shots half a second apart at the tower's spot must empty its slider; the level
            // counts as won a second later.
            for (int i = 0; i < 3; i++)
            {
                ShootAt(-400, -180);
                Program.Frames(0.5f);
            }
            Assert.Equal(0f, hp.ClipRect.width, 2);
            Program.Frames(1f);
            Assert.True(GameStateController.Instance.IsWin);
        });
    }

    [Fact]
    public void BonusTowerDropsABonusEveryNineSecondsThatAShotCollects()
    {
        Host.Capture(() =>
        {
            StartLevel("3");
            // At 9.5 s the nine-second drop has happened, and it uses the pool's first child.
            Program.Frames(9.5f);
            Transform bonus = GameObject.Find("BonusPool").transform.GetChild(0);
            Assert.True(bonus.gameObject.activeSelf);
            int score = ScoreMgr.Instance.GetScore();
            ShootAt(bonus.position.x, bonus.position.y);
            Program.Frames(0.5f);
            // Collecting the bonus adds exactly 1000 and sends it back to the pool.
            Assert.Equal(score + 1000, ScoreMgr.Instance.GetScore());
            Assert.False(bonus.gameObject.activeSelf);
        });
    }

    [Fact]
    public void SlowTowerSlowsTheBallsInReachForFiveSecondsEveryTen()
    {
        Host.Capture(() =>
        {
            StartLevel("3");
            Program.Frames(9.5f);
            // At 9.5 s no ball is slowed yet, at 10.5 s some are, but only within 420 of (0, 130),
            // and by 15.5 s the effect has ended.
            Assert.DoesNotContain(Chain(), m => m.IsSlowed);
            Program.Frames(1f);
            Assert.Contains(Chain(), m => m.IsSlowed);
            Assert.DoesNotContain(Chain(), m => m.IsSlowed && (m.transform.position - new Vector3(0, 130, 0)).magnitude > 420);
            Program.Frames(5f);
            Assert.DoesNotContain(Chain(), m => m.IsSlowed);
        });
    }

    [Fact]
    public void AFlyingBallBouncesOffAWallOnce()
    {
        Host.Capture(() =>
        {
            StartLevel("3");
            Program.Frames(5f);
            ShootAt(200, -130);
            Monster ball = All<Monster>().Single(m => m.myState == MonsterState.FLYING && !m.IsEnemy);
            // The ball first flies right. After 0.3 s it moves left and up, so it has hit the
            // wall. After another 0.1 s it still moves left, so it has not bounced a second time.
            Assert.True(ball.Velocity.x > 0);
            Program.Frames(0.3f);
            Assert.True(ball.Velocity.x < 0 && ball.Velocity.y > 0);
            Program.Frames(0.1f);
            Assert.True(ball.Velocity.x < 0);
        });
    }

    [Fact]
    public void NormalBossComesAfterItsWarningFiresAndFallsToBombsAndHits()
    {
        Host.Capture(() =>
        {
            StartLevel("6");
            Program.Frames(1.2f);
            GameObject warning = One<BossReminder>().backObj;
            // The warning is up at 1.2 s and gone by 4.2 s. The boss then stays where it is for 6
            // s while firing an enemy into the chain.
            Assert.True(warning.activeSelf);
            Program.Frames(3f);
            Assert.False(warning.activeSelf);
            NormalBoss boss = One<NormalBoss>();
            Vector3 at = boss.transform.position;
            Program.Frames(6f);
            Assert.Equal(at, boss.transform.position);
            Assert.Contains(Chain(), m => m.IsEnemy);

            // A hit stuns the boss and takes a third of its health (1 to 2/3). A bomb while it is
            // stunned takes none.
            ShootAt(at.x, at.y);
            Program.Frames(0.3f);
            Assert.True(Stunned(boss));
            Assert.Equal(2f / 3, Health(boss), 2);
            BossMgr.Instance.CheckBombed(at);
            Assert.Equal(2f / 3, Health(boss), 2);
            Program.Frames(3f);
            Assert.False(Stunned(boss));
            // After the stun wears off, a bomb 200 to the right and, 3.1 s later, one on the boss
            // leave it at zero health. It leaves the field within 1.1 s and the level is won.
            BossMgr.Instance.CheckBombed(at + Vector3.right * 200);
            Program.Frames(3.1f);
            BossMgr.Instance.CheckBombed(at);
            Assert.Equal(0f, Health(boss));
            Program.Frames(1.1f);
            Assert.False(BossMgr.HasBoss);
            Assert.True(GameStateController.Instance.IsWin);
        });
    }

    /// <summary>A boss of the stage's pool, set up as BossMgr sets one up.</summary>
    static NormalBoss MakeBoss(BOSSTYPE move, FIRETYPE fire)
    {
        BossMgr.Instance.CreateBossAt(new Vector3(0, -130, -3), move, fire, 1f, 1, 1f, false, 3);
        // The pool keeps inactive bosses among the scene objects, so the newest active one is the
        // boss just made.
        return All<NormalBoss>().Last(b => b.gameObject.activeInHierarchy);
    }

    [Fact]
    public void NormalBossMovesAndFiresByItsTypes()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            Program.Frames(8f);
            NormalBoss moving = MakeBoss(BOSSTYPE.MOVING, FIRETYPE.MAGIC);
            Vector3 at = moving.transform.position;
            Program.Frames(1.2f);
            // A MOVING boss has moved within 1.2 s, and its MAGIC fire leaves an EAT ball in the
            // chain.
            Assert.NotEqual(at, moving.transform.position);
            Program.Frames(1.5f);
            Assert.Contains(Chain(), m => m.Special == SpecialState.EAT);

            NormalBoss flashing = MakeBoss(BOSSTYPE.FLASHING, FIRETYPE.ICE);
            at = flashing.transform.position;
            Program.Frames(3.2f);
            Assert.NotEqual(at, flashing.transform.position);
            // A FLASHING boss has moved within 3.2 s, and its ICE fire marks a ball SHEILD.
            Assert.Contains(Chain(), m => m.Special == SpecialState.SHEILD);

            // With firing off, only the ROAR shows: the head of the chain is pushed at least two
            // ball sizes ahead within 1.05 s.
            BossMgr.Instance.SetCanFire(false);
            NormalBoss roaring = MakeBoss(BOSSTYPE.STANDING, FIRETYPE.ROAR);
            float front = Chain()[0].GetStep();
            Program.Frames(1.05f);
            Assert.True(Chain()[0].GetStep() >= front + 2 * Monster.Size);
        });
    }

    [Fact]
    public void BullBossRunsItsRouteAndItsBulletStunsTheShooter()
    {
        Host.Capture(() =>
        {
            StartLevel("9");
            Program.Frames(4.1f);
            BullBoss boss = One<BullBoss>();
            float y = boss.transform.position.y;
            // At 4.1 s the bull is above y 200 on the x = -420 line. A second later it has run
            // over 100 down that line, and five seconds after that its bullet has stunned the
            // shooter.
            Assert.True(y > 200 && boss.transform.position.x == -420);
            Program.Frames(1f);
            Assert.True(boss.transform.position.y < y - 100 && boss.transform.position.x == -420);
            Program.Frames(5f);
            Assert.True(ShootPoint.Instance.IsStunned);
            // While stunned, ShootTo gives null rather than a ball.
            Assert.Null(ShootPoint.Instance.ShootTo(Vector3.up * 100));
        });
    }

    [Fact]
    public void OnlyTheTweenBossWhoseTurnItIsCanBeHurtAndBothMustFall()
    {
        Host.Capture(() =>
        {
            StartLevel("12");
            Program.Frames(4.1f);
            TweenBoss[] pair = All<TweenBoss>();
            Assert.Equal(2, pair.Length);
            // The boss without its wudiAnim shown is the one whose turn it is, so bombing the
            // other leaves it at full health.
            TweenBoss first = pair.Single(b => !b.wudiAnim.gameObject.activeSelf);
            TweenBoss second = pair.Single(b => b != first);
            second.OnBombed();
            Assert.Equal(1f, Health(second));
            // Three rounds of bombing each boss in turn, 3.1 s apart, bring the first to zero; 1.1
            // s later neither boss is left.
            for (int i = 0; i < 3; i++)
            {
                first.OnBombed();
                Program.Frames(3.1f);
                second.OnBombed();
                Program.Frames(3.1f);
            }
            Assert.Equal(0f, Health(first));
            Program.Frames(1.1f);
            Assert.False(BossMgr.HasBoss);
        });
    }

    [Fact]
    public void TheDebugPanelOverridesTheLevelsTimerAndBoss()
    {
        Host.Capture(() =>
        {
            StartLevel("6");
            Program.Frames(0.1f);
            // Each click hits a control of the debug panel by its screen position; a string
            // argument is text typed into that control.
            GUI.Click(20, 10, null);
            Program.Frames(0.1f);
            GUI.Click(20, 50, null);
            Program.Frames(0.1f);
            Assert.Equal(5f, LevelDebuger.FireCD);
            GUI.Click(20, 160, "2");
            Program.Frames(0.1f);
            GUI.Click(200, 370, null);
            Program.Frames(0.1f);
            GUI.Click(20, 250, null);
            Program.Frames(0.1f);
            GUI.Click(20, 90, "60");
            Program.Frames(0.1f);
            // Reloading the level shows the panel's overrides in LevelConfig.Current: fire every 2
            // s, a FLASHING boss and a 60 s time limit.
            Engine.LoadScene("6");
            LevelDebuger.UseDebuger = false;
            LevelConfig config = LevelConfig.Current;
            Assert.Equal(2f, config.FireCD);
            Assert.Equal(BOSSTYPE.FLASHING, config.BossType);
            Assert.True(config.NeedTiming);
            Assert.Equal(60f, config.LimitTimeConfig);
        });
    }
}
