using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>A fresh player in stage level, loaded as the Loading scene loads it.</summary>
    static void StartLevel(string level)
    {
        Host.FreshStart();
        Scenes.Register();
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
    }

    /// <summary>The chain's kinds, front first: the stage's balls get kinds, the pusher closes them.</summary>
    static void Script(params int[] kinds)
    {
        List<int> list = kinds.ToList();
        list.Add(UtilAlgorithm.PUSHKIND);
        list.Reverse();
        MonsterListMgr.Instance.SetRemoveListForTutorial(list);
    }

    static List<Monster> Chain()
    {
        return MonsterListMgr.Instance.GetMyList();
    }

    [Fact]
    public void TheChainRollsInAndATouchFiresTheReadyBallIntoIt()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            Script(Enumerable.Range(0, 30).Select(i => 1 + i % 2).ToArray());
            ShootPoint.Instance.SetNowKind(3);
            Program.Frames(5f);
            Assert.Equal(GameState.RUN, GameStateController.Instance.GetGameState());
            int count = Chain().Count;
            float front = Chain()[0].GetStep();
            Program.Frames(1f);
            Assert.True(Chain()[0].GetStep() > front);
            FingerGestures.Touch(480, 600);
            Program.Frames(0.5f);
            Assert.True(Chain().Count > count);
        });
    }
}
