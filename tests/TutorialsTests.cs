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
        string shown = Shown(40);
        int count = Chain().Count;
        TouchAt(new Vector3(-400, 250, 0));
        Program.Frames(1f);
        Assert.Equal(shown, Shown(40));
        Assert.Equal(count, Chain().Count);
    }

    /// <summary>The tutorial is over: nothing shown, the chain moves and the shooter hears the fingers again.</summary>
    static void AssertEnded()
    {
        Assert.Equal("-", Shown());
        float front = Chain()[0].GetStep();
        Program.Frames(0.5f);
        Assert.True(Chain()[0].GetStep() > front);
        Assert.True(GameObject.Find("ShootPoint").GetComponent<FingerUpDetector>().enabled);
        Assert.False(GameObject.Find("LevelTutorial").GetComponent<FingerUpDetector>().enabled);
        Assert.False(InGameUI.Instance.IsTutorial);
    }

    [Fact]
    public void Tutorial1LeadsThreeAimedShotsThenShowsTheGoal()
    {
        Host.Capture(() =>
        {
            Play("-2", -1, 7f);
            Assert.Equal("[ffa303] frozen hand mask", Shown());
            TouchElsewhere();
            TouchBall(0);
            Assert.Equal("再试一次，消除更 frozen hand mask", Shown());
            TouchBall(1);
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
            int now = ShootPoint.Instance.GetNowKind(), next = ShootPoint.Instance.GetNextKind();
            TouchAt(ShootPoint.Instance.transform.position);
            Assert.Equal(next, ShootPoint.Instance.GetNowKind());
            Assert.Equal(now, ShootPoint.Instance.GetNextKind());
            Program.Frames(2f);
            TouchBall(0);
            TouchAt(ShootPoint.Instance.transform.position);
            Program.Frames(2f);
            TouchBall(4);
            AssertEnded();
        });
    }

    [Fact]
    public void Tutorial3RunsOnlyWithTheLightningCannonAndTeachesItsSkill()
    {
        Host.Capture(() =>
        {
            Play("3", 1, 8f);
            Assert.False(MonsterListMgr.Instance.IsFrozen);
            Assert.True(GameObject.Find("ShootPoint").GetComponent<FingerUpDetector>().enabled);

            Play("3", 1, 8f, 2);
            Assert.Equal("发射一个小球造成 frozen mask", Shown());
            Tap("Talking/ContinueBtn");
            TouchBall(10, 5f);
            Assert.Equal("漂亮！制造[ff frozen", Shown());
            Tap("Talking/ContinueBtn");
            Assert.True(InGameUI.Instance.skillShower.hand.activeSelf);
            TouchElsewhere();
            Tap("SkillShower/Button", 0f);
            TouchAt(new Vector3(-400, 250, 0));
            Program.Frames(1f);
            Assert.Equal(ShootPoint.ELCKIND, ShootPoint.Instance.GetNowKind());
            Assert.Equal("喵喵拥有控制闪电 frozen hand mask", Shown());
            TouchBall(3);
            AssertEnded();
        });
    }
}
