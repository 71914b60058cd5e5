/*
 * Plays the in-level tutorials of chosen stages and checks each step: what is shown, which touch
 * moves the tutorial on, and that it hands control back at the end. Play starts a fresh player
 * with stage tutorials on and a chosen cannon and chapter. Shown condenses the tutorial's state
 * into one string, TouchElsewhere checks that a stray touch changes nothing, and AssertEnded
 * checks the end state. Each test follows its tutorial's steps in order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialsTests
{
    const string Panel = "UIRoot/Camera/Panel/";

    /// <summary>A fresh player (with cannon) in stage level of chapter, as the Loading scene loads it, run for seconds.</summary>
    static void Play(string level, int chapter, float seconds, int cannon = 1)
    {
        Host.FreshStart();
        Scenes.StageTutorials = true;
        Scenes.Register();
        Player.Instance.AddPlayerCannon(cannon);
        Player.Instance.CurCannonId = cannon;
        Player.Instance.CurChapter = chapter;
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
        Program.Frames(seconds);
    }

    static List<Monster> Chain() { return MonsterListMgr.Instance.GetMyList(); }

    /// <summary>The talk's text, null while it is hidden.</summary>
    static string Talk()
    {
        GameObject label = GameObject.Find(Panel + "Talking/Label");
        return label == null ? null : label.GetComponent<UILabel>().text;
    }

    /// <summary>What the tutorial shows: the talk (its start), the chain frozen, the hand, the mask.</summary>
    static string Shown(int chars = 8)
    {
        string talk = Talk();
        return (talk == null ? "-" : talk.Substring(0, System.Math.Min(chars, talk.Length))) + (MonsterListMgr.Instance.IsFrozen ? " frozen" : "")
            + (InGameUI.Instance.inGameHand.gameObject.activeSelf ? " hand" : "") + (GameObject.Find("MaskCamera/Background") != null ? " mask" : "");
    }

    /// <summary>A finger lifted over a world point (the game camera shows 960 x 640 units around 0).</summary>
    static void TouchAt(Vector3 p) { FingerGestures.Touch(p.x + 480, p.y + 320); }

    /// <summary>A finger lifted toward ball index, where the tutorials aim; then seconds run.</summary>
    static void TouchBall(int index, float seconds = 3f)
    {
        // The step is read from the live chain, so index counts from the current head.
        TouchAt(LevelMgr.Instance.GetPosByStep(Chain()[index].GetStep() - 10));
        Program.Frames(seconds);
    }

    static void Tap(string path, float seconds = 1f)
    {
        GameObject.Find(Panel + path).SendMessage("OnClick");
        Program.Frames(seconds);
    }

    /// <summary>A tap away from what the tutorial waits for changes nothing.</summary>
    static void TouchElsewhere()
    {
        // Compares 40 characters rather than 8, so a change deeper in the talk is caught too.
        // (-400, 250) is the stray point every test uses.
        string shown = Shown(40);
        int count = Chain().Count;
        TouchAt(new Vector3(-400, 250, 0));
        Program.Frames(1f);
        Assert.Equal(shown, Shown(40));
        Assert.Equal(count, Chain().Count);
    }

    /// <summary>The tutorial is over: nothing shown, the chain's tail moves on and the shooter hears the fingers again.</summary>
    static void AssertEnded()
    {
        // Movement is checked on the last ball over half a second. The shooter's FingerUpDetector
        // must be on and LevelTutorial's off, so touches reach the shooter again.
        Assert.Equal("-", Shown());
        Monster tail = Chain()[Chain().Count - 1];
        float step = tail.GetStep();
        Program.Frames(0.5f);
        Assert.True(tail.GetStep() > step);
        Assert.True(GameObject.Find("ShootPoint").GetComponent<FingerUpDetector>().enabled);
        Assert.False(GameObject.Find("LevelTutorial").GetComponent<FingerUpDetector>().enabled);
        Assert.False(InGameUI.Instance.IsTutorial);
    }

    [Fact]
    public void Tutorial1LeadsThreeAimedShotsThenShowsTheGoal()
    {
        Host.Capture(() =>
        {
            // Level -2 is played in chapter -1.
            Play("-2", -1, 7f);
            Assert.Equal("[ffa303] frozen hand mask", Shown());
            TouchElsewhere();
            // The first shot at the head asks for another try. After a second shot at the head and
            // one at ball 4, the goal shows without the hand.
            TouchBall(0);
            Assert.Equal("再试一次，消除更 frozen hand mask", Shown());
            TouchBall(0);
            TouchBall(4);
            Assert.Equal("消除全部小球，并 frozen mask", Shown());
            Tap("Talking/ContinueBtn");
            AssertEnded();
        });
    }

    [Fact]
    public void Tutorial2TeachesTheSwapByATapOnTheCannon()
    {
        Host.Capture(() =>
        {
            Play("2", 1, 7f);
            Assert.Equal("点击角色，可以[ frozen hand mask", Shown());
            TouchElsewhere();
            // A tap on the cannon swaps the current and next kinds at once, before any frames.
            int now = ShootPoint.Instance.GetNowKind(), next = ShootPoint.Instance.GetNextKind();
            TouchAt(ShootPoint.Instance.transform.position);
            Assert.Equal(next, ShootPoint.Instance.GetNowKind());
            Assert.Equal(now, ShootPoint.Instance.GetNextKind());
            Program.Frames(2f);
            TouchBall(0);
            TouchAt(ShootPoint.Instance.transform.position);
            Program.Frames(2f);
            // The last shot runs 13 seconds before the end state is checked.
            TouchBall(4, 13f);
            AssertEnded();
        });
    }

    [Fact]
    public void Tutorial3RunsOnlyWithTheLightningCannonAndTeachesItsSkill()
    {
        Host.Capture(() =>
        {
            // With the default cannon 1, level 3 starts no tutorial: the chain is not frozen and
            // the shooter keeps its touches.
            Play("3", 1, 8f);
            Assert.False(MonsterListMgr.Instance.IsFrozen);
            Assert.True(GameObject.Find("ShootPoint").GetComponent<FingerUpDetector>().enabled);

            Play("3", 1, 8f, 2);
            Assert.Equal("发射一个小球造成 frozen mask", Shown());
            Tap("Talking/ContinueBtn");
            TouchBall(9, 5f);
            Assert.Equal("漂亮！制造[ff frozen", Shown());
            Tap("Talking/ContinueBtn");
            Assert.True(InGameUI.Instance.skillShower.hand.activeSelf);
            // No frames follow the SkillShower tap. The next stray touch leaves ELCKIND as the
            // current kind, and the talk moves on.
            Tap("SkillShower/Button", 0f);
            TouchAt(new Vector3(-400, 250, 0));
            Program.Frames(1f);
            Assert.Equal(ShootPoint.ELCKIND, ShootPoint.Instance.GetNowKind());
            Assert.Equal("喵喵拥有控制闪电 frozen hand mask", Shown());
            TouchBall(4);
            AssertEnded();
        });
    }

    [Fact]
    public void Tutorial4StopsTheBossWhileItLeadsTheShotThatBombsIt()
    {
        Host.Capture(() =>
        {
            Play("4", 1, 10f);
            Assert.Equal("[ffa303] frozen", Shown());
            Tap("Talking/ContinueBtn");
            Assert.Equal("尝试[ffa30 frozen hand mask", Shown());
            TouchElsewhere();
            TouchBall(6, 5f);
            Assert.Equal("连续[ffa30 frozen mask", Shown());
            // The boss's stun object stays on through four more seconds of talk and goes only when
            // Continue is tapped.
            GameObject stun = ((NormalBoss)Object.FindSceneObjectsOfType(typeof(NormalBoss))[0]).yunObj;
            Assert.True(stun.activeSelf);
            Program.Frames(4f);
            Assert.True(stun.activeSelf);
            Tap("Talking/ContinueBtn");
            Assert.False(stun.activeSelf);
            AssertEnded();
        });
    }

    [Fact]
    public void Tutorial5LeadsAShotAtThePickupItPlaces()
    {
        Host.Capture(() =>
        {
            Play("5", 1, 7f);
            Assert.Equal("消除小球或使用道 frozen", Shown());
            Tap("Talking/ContinueBtn");
            Assert.Equal("用小球撞击试试吧 frozen hand mask", Shown());
            TouchElsewhere();
            // A shot toward (300, -100) hits the tutorial's pickup.
            TouchAt(new Vector3(300, -100, 0));
            Program.Frames(2.5f);
            Assert.Equal("请好好利用这些技 frozen", Shown());
            Program.Frames(3f);
            AssertEnded();
        });
    }

    [Fact]
    public void Tutorial7LeadsTheUseOfTheItemItGives()
    {
        Host.Capture(() =>
        {
            Play("7", 2, 7f);
            Assert.Equal("我们来尝试使用技 frozen mask", Shown());
            // One use of SkillButton1 is given. Using it drops the label to 0 and leaves three
            // pickups in the manager.
            Assert.NotNull(GameObject.Find(Panel + "PaySkillHand"));
            Assert.Equal("1", GameObject.Find(Panel + "SkillButton1/Num").GetComponent<UILabel>().text);
            Tap("SkillButton1");
            Assert.Equal("0", GameObject.Find(Panel + "SkillButton1/Num").GetComponent<UILabel>().text);
            Assert.Equal(3, SkillBonusMgr.Instance.GetNumBonus());
            TouchAt(new Vector3(-400, 250, 0));
            Program.Frames(2f);
            Assert.Equal("合理的使用道具， frozen", Shown());
            Program.Frames(3f);
            AssertEnded();
        });
    }

    [Theory]
    [InlineData("6", 1, 2, 11, "在情况危机的时刻")]
    [InlineData("17", 3, 2, 10, "想做连消但小球走")]
    [InlineData("21", 4, 2, 21, "小球太多消不过来")]
    [InlineData("10001", 0, 1, 23, "炸弹不足时，可以")]
    public void PaySkillTutorialsFollowTheSkillReminderAndGiveFreeUses(string level, int chapter, int free, int item, string talk)
    {
        Host.Capture(() =>
        {
            Play(level, chapter, 6f);
            // The SkillReminder first shows with the chain frozen, and a stray touch removes it
            // within five seconds. Two ContinueBtn taps then end the talk.
            Assert.NotNull(GameObject.Find(Panel + "SkillReminder/bg"));
            Assert.True(MonsterListMgr.Instance.IsFrozen);
            TouchAt(new Vector3(-400, 250, 0));
            Program.Frames(5f);
            Assert.Null(GameObject.Find(Panel + "SkillReminder/bg"));
            Assert.Equal(talk + " frozen mask", Shown());
            Tap("Talking/ContinueBtn");
            Tap("Talking/ContinueBtn", 2f);
            AssertEnded();
            Assert.NotNull(GameObject.Find(Panel + "PaySkillHand"));
            // Each free use counts FreeTimes down by one; for free = 2 that is 1 then 0. After
            // that, the given item makes the label read 1 and a tap uses it.
            for (int i = free; i > 0; i--)
            {
                Tap("SkillButton1");
                Assert.Equal(i - 1, LevelConfig.FreeTimes);
            }
            Player.Instance.AddPlayerGameItem(item, 1);
            InGameUI.Instance.RefreshText();
            UILabel num = GameObject.Find(Panel + "SkillButton1/Num").GetComponent<UILabel>();
            Assert.Equal("1", num.text);
            Tap("SkillButton1");
            Assert.Equal("0", num.text);
        });
    }

    [Fact]
    public void ASecondCannonTapWhileTheStepWaitsNeitherSwapsAgainNorSkipsAStep()
    {
        Host.Capture(() =>
        {
            Play("2", 1, 7f);
            int now = ShootPoint.Instance.GetNowKind();
            // Two quick cannon taps swap only once, so the kind differs from the start, and after
            // two seconds the next step's talk shows.
            TouchAt(ShootPoint.Instance.transform.position);
            TouchAt(ShootPoint.Instance.transform.position);
            Assert.NotEqual(now, ShootPoint.Instance.GetNowKind());
            Program.Frames(2f);
            Assert.Equal("消除前面的黄色小 frozen hand mask", Shown());
        });
    }

    [Fact]
    public void FreeUsesStayWithTheirLevelAndAPaySkillWithoutOneOrAnItemDoesNothing()
    {
        Host.Capture(() =>
        {
            // Level 17's two free uses do not follow into level 8, which starts with none.
            Play("17", 3, 1f);
            Assert.Equal(2, LevelConfig.FreeTimes);
            Player.Instance.CurChapter = 2;
            LevelMgr.Instance.LevelToLoad = "8";
            Engine.LoadScene("8");
            Program.Frames(6f);
            Assert.Equal(0, LevelConfig.FreeTimes);
            // With neither a free use nor an item, the button leaves the paused chain whole. With
            // item 11 it empties the chain.
            MonsterListMgr.Instance.Pause = true;
            int count = Chain().Count;
            Tap("SkillButton1");
            Assert.Equal(count, Chain().Count);
            Player.Instance.AddPlayerGameItem(11, 1);
            Tap("SkillButton1");
            Assert.Empty(Chain());
        });
    }
}
