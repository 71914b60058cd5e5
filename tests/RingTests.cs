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
        return Engine.SceneObjects().Select(g => g.GetComponent<Monster>())
            .Count(m => m != null && m.gameObject.activeInHierarchy && m.myState == MonsterState.MOVING && !Chain().Contains(m));
    }

    [Fact]
    public void RingRunRatesFiveRoundsInTurnThenBallOverEndsIt()
    {
        Host.Capture(() =>
        {
            StartStage("14");
            GameObject panel = InGameUI.Instance.transform.Find("RingRunRemindPanel").gameObject;
            RingRunRemindPanel remind = panel.GetComponent<RingRunRemindPanel>();
            GameObject bank = panel.transform.Find("bank").gameObject;
            List<string> grades = new List<string>();
            for (int round = 1; round <= 5; round++)
            {
                Assert.Equal(round, RingRunPathChanger.Round);
                Assert.False(bank.activeSelf);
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
}
