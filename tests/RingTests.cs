using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RingTests
{
    /// <summary>A fresh player in chapter 3 (the endless stage 13, the ring run 14), loaded as the Loading scene loads it.</summary>
    static void StartStage(string level)
    {
        Host.FreshStart();
        Scenes.Register();
        Player.Instance.CurChapter = 3;
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
        Program.Frames(0.5f);
    }

    static List<Monster> Chain()
    {
        return MonsterListMgr.Instance.GetMyList();
    }

    static string PathClip()
    {
        return GameObject.Find("Scene/backGround/pathAnim").GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
    }

    /// <summary>Fires the ready ball between the chain's balls a and a + 1.</summary>
    static void ShootBetween(int a)
    {
        ShootPoint.Instance.ShootTo((Chain()[a].transform.position + Chain()[a + 1].transform.position) * 0.5f);
        Program.Frames(0.5f);
    }

    /// <summary>Fires the ready ball off the screen.</summary>
    static void Waste()
    {
        ShootPoint.Instance.ShootTo(new Vector3(0, -5000, 0));
        Program.Frames(0.5f);
    }

    /// <summary>Balls out of the pool that are neither in the chain nor flying.</summary>
    static int LostBalls()
    {
        return Engine.SceneObjects().Select(g => g.GetComponent<Monster>()).Count(m => m != null && m.gameObject.activeInHierarchy
            && m.transform.parent.name == "MonsterPool" && m.myState == MonsterState.MOVING && !Chain().Contains(m));
    }

    [Fact]
    public void EndlessWaveEndsBringTheRingWaveThenAnotherPathAndSometimesABoss()
    {
        Host.Capture(() =>
        {
            StartStage("13");
            Program.Frames(2f);
            Assert.Equal("-1", PathClip());
            GameObject boss = GameObject.Find("UIRoot/Camera/Panel/BossReminder").transform.Find("Back").gameObject;
            Assert.False(BossMgr.HasBoss);
            List<string> paths = new List<string> { "-1" };
            for (int i = 0; i < 40 && (!BossMgr.HasBoss || i < 3); i++)
            {
                // The wave's last balls cleared: the wave ends.
                MonsterCreator.Instance.SetQueue(new List<int>());
                MonsterListMgr.Instance.ClearFront(100);
                Program.Frames(1f);
                Assert.True(LevelMgr.Instance.IsRing);
                Assert.Equal(GameState.RINGRUN, GameStateController.Instance.GetGameState());
                Assert.Equal("-2", PathClip());
                Assert.Equal("d", GameObject.Find("UIRoot/Camera/Panel/SpecialReminder/Sprite").GetComponent<UISprite>().spriteName);
                Assert.Equal(6, Chain().Count);
                for (int n = 0; n < 30 && LevelMgr.Instance.IsRing; n++)
                    Waste();
                Program.Frames(0.5f);
                Assert.False(LevelMgr.Instance.IsRing);
                Assert.Equal(GameState.RUN, GameStateController.Instance.GetGameState());
                // Another path than the last; paths 1 and 2 ("2", "3") both come before path 0 again.
                paths.Add(PathClip());
                Assert.NotEqual(paths[i], paths[i + 1]);
                // The wave's balls that rolled in before the ring are the chain again.
                Assert.Equal(0, LostBalls());
                Assert.True(Chain().Count > 1);
                if (boss.activeSelf)
                {
                    Program.Frames(3f);
                    Assert.True(BossMgr.HasBoss);
                }
            }
            Assert.True(BossMgr.HasBoss);
            Assert.Equal(new[] { "2", "3" }, paths.Skip(1).Take(2).OrderBy(p => p));
        });
    }

    [Fact]
    public void RingRunRatesFiveRoundsInTurnThenBallOverEndsIt()
    {
        Host.Capture(() =>
        {
            StartStage("14");
            GameObject panel = GameObject.Find("UIRoot/Camera/Panel/RingRunRemindPanel");
            RingRunRemindPanel remind = panel.GetComponent<RingRunRemindPanel>();
            GameObject bank = panel.transform.Find("bank").gameObject;
            List<string> grades = new List<string>();
            for (int round = 1; round <= 5; round++)
            {
                Assert.Equal(round, RingRunPathChanger.Round);
                Assert.False(bank.activeSelf);
                // Round 4 gives its free skill at the scene's marker.
                Assert.Equal(round == 4 ? 1 : 0, SkillBonusMgr.Instance.GetNumBonus());
                Assert.Equal(0, LostBalls());
                if (round == 1)
                    ShootBetween(2);    // 1 1 [2 2] 1 1: three go, the 1s close up and four go
                else if (round == 2)
                    ShootBetween(2);    // 1 1 [3 3] 2 2: three go
                while (!bank.activeSelf && LevelMgr.Instance.IsRing)
                    Waste();
                Program.Frames(0.5f);
                Assert.True(bank.activeSelf);
                Assert.Equal("round" + round, bank.transform.Find("roundNum").GetComponent<UISprite>().spriteName);
                Assert.Equal(round, remind.pingJiaSprs.Count(s => s.gameObject.activeSelf));
                grades.Add(remind.pingJiaSprs[round - 1].spriteName);
                panel.transform.Find("ShieldButton").gameObject.SendMessage("OnClick");
                Program.Frames(1f);
            }
            Assert.Equal(new[] { "A", "B", "C", "C", "C" }, grades);
            Assert.True(GameStateController.Instance.IsOver());
            Assert.True(GameStateController.Instance.IsWin);
        });
    }

    [Fact]
    public void ARingRoundKeepsItsRingAndShotsAndOnlyItsOwnEndMovesOn()
    {
        Host.Capture(() =>
        {
            StartStage("14");
            Program.Frames(3f);
            // Nothing rolls in behind the ring.
            Assert.Equal(new[] { 1, 1, 2, 2, 1, 1 }, Chain().Select(m => m.GetKind()));
            Assert.Equal(2, ShootPoint.Instance.GetNowKind());
            Assert.Equal(3, ShootPoint.Instance.GetNextKind());
            Assert.Equal(new[] { "b2", "b3" }, InGameUI.Instance.ballShower.balls.Where(b => b.gameObject.activeSelf).Select(b => b.spriteName));
            // The end of another round changes nothing.
            Messenger<int>.Broadcast("RingRoundOverDelay", 2);
            Program.Frames(1f);
            Assert.Equal(1, RingRunPathChanger.Round);
            Assert.Equal(6, Chain().Count);
            // Swapped, the ball fired leaves the other one ready; spent, the shooter fires no more.
            ShootPoint.Instance.OnChangeMonster();
            Waste();
            Assert.Equal(2, ShootPoint.Instance.GetNowKind());
            Waste();
            Assert.Null(ShootPoint.Instance.ShootTo(new Vector3(0, -5000, 0)));
            // A round with more shots than the row has slots hides the ring after the last slot.
            BallShower row = InGameUI.Instance.ballShower;
            row.SetUp(new List<int> { 1, 2, 3, 4, 5, 6 });
            for (int i = 0; i < 6; i++) row.AddIndex();
            Assert.False(row.ring.gameObject.activeSelf);
        });
    }
}
