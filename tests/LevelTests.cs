/*
 * Plays whole stages through the engine host and checks the chain, the score, the game state and
 * the labels and sprites found by their hierarchy paths. Each scenario runs inside Host.Capture,
 * starts from Host.FreshStart and Scenes.Register, loads a stage scene, and then replaces the
 * chain's ball kinds through MonsterListMgr's tutorial list. Simulated time passes only through
 * Program.Frames, so every assertion depends on how many seconds came before it. The singletons
 * (MonsterListMgr, ScoreMgr, GameStateController, Player) carry their state from one step to the
 * next. ShootBeside freezes the chain before it aims, so the ball it aims at is still there when
 * the shot lands.
 */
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
        // The level name is stored in LevelMgr before the stage scene loads, in the same order the
        // chapter-3 test below uses inline.
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
    }

    /// <summary>The chain's kinds, front first: the stage's balls get kinds, the pusher closes them.</summary>
    static void Script(params int[] kinds)
    {
        // The kinds come front first. Adding the pusher and then reversing hands the list over
        // with the pusher first and the front ball last: Script(1, 2) gives [1, 2, PUSHKIND] and
        // then [PUSHKIND, 2, 1].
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
    public void AStageLoadsThroughLoadingItsChainRollsAndATouchFiresIntoIt()
    {
        Host.Capture(() =>
        {
            Host.FreshStart();
            Scenes.Register();
            LevelMgr.Instance.LoadLevelByLoading("1");
            Program.Frames(2.5f);
            Assert.Equal("1", Application.loadedLevelName);
            // Thirty balls alternating 1 and 2 never hold three alike, and none of them is kind 3,
            // so exactly one kind-3 ball after the touch can only be the shot that joined the
            // chain.
            Script(Enumerable.Range(0, 30).Select(i => 1 + i % 2).ToArray());
            ShootPoint.Instance.SetNowKind(3);
            Program.Frames(5f);
            Assert.Equal(GameState.RUN, GameStateController.Instance.GetGameState());
            // A ball's step is its distance along the path. It grows while the chain rolls, so a
            // larger front step one second later shows the chain is moving.
            float front = Chain()[0].GetStep();
            Program.Frames(1f);
            Assert.True(Chain()[0].GetStep() > front);
            // A ball's world position is derived from its step through the level's path, and the
            // two must agree exactly.
            Assert.Equal(LevelMgr.Instance.GetPosByStep(Chain()[0].GetStep()), Chain()[0].transform.position);
            // The touch fires the shooter's current kind, 3, at screen point (480, 600).
            FingerGestures.Touch(480, 600);
            Program.Frames(0.5f);
            Assert.Equal(1, Chain().Count(m => m.GetKind() == 3));
        });
    }

    [Fact]
    public void TheEndlessStagesEndIsItsFinishWithTheStarsItsScoreEarnsAndOpensStage14()
    {
        Host.Capture(() =>
        {
            Host.FreshStart();
            Scenes.Register();
            // Stage 13 is entered in chapter 3, so the win and the map that follows are built for
            // that chapter.
            Player.Instance.CurChapter = 3;
            LevelMgr.Instance.LevelToLoad = "13";
            Engine.LoadScene("13");
            Program.Frames(1f);
            ScoreMgr.Instance.AddScore(1200);
            // AddTime adds the difference, which leaves exactly one second on the clock. With 90
            // left it adds -89, and the four seconds that follow run the time out.
            GameStateController.Instance.AddTime(1 - GameStateController.Instance.GetLeftTime());
            Program.Frames(4f);
            // The end screen's sprites and the star record are read only after the clock has run
            // out, and a score of 1200 on this stage records 2 stars.
            Assert.Equal("4", GameObject.Find("UIRoot/Camera/Panel/GameOverReminder/TimeBonus").GetComponent<UISprite>().spriteName);
            Assert.Equal("1200", GameObject.Find("UIRoot/Camera/Panel/Win/Detail/Score").GetComponent<UILabel>().text);
            Assert.Equal(2, Player.Instance.GetPlayerStage(13).Star);
            GameObject.Find("UIRoot/Camera/Panel/Win/QuitButton").SendMessage("OnClick");
            Program.Frames(0.1f);
            // Quitting leads to the level map, and tapping stage 14 opens its preparation panel,
            // whose label holds two spaces.
            GameObject.Find("UIRoot/LevelChooseMap/Level14").SendMessage("OnClick");
            Assert.Equal("Level  14", GameObject.Find("UIRoot/BackgroundCamera/FighterPreparedPanel/Level").GetComponent<UILabel>().text);
        });
    }
}

public class LevelRuleTests
{
    /// <summary>
    /// Unlike Script, the kinds are applied right after LoadScene, with the same
    /// pusher-append-and-reverse order.
    /// </summary>
    static void StartLevel(string level, params int[] kinds)
    {
        Host.FreshStart();
        Scenes.Register();
        LevelMgr.Instance.LevelToLoad = level;
        Engine.LoadScene(level);
        List<int> list = kinds.ToList();
        list.Add(UtilAlgorithm.PUSHKIND);
        list.Reverse();
        MonsterListMgr.Instance.SetRemoveListForTutorial(list);
    }

    static List<Monster> Chain()
    {
        return MonsterListMgr.Instance.GetMyList();
    }

    /// <summary>n balls of kinds 1 and 2 in turn: no three of a kind.</summary>
    static int[] Alternating(int n)
    {
        // For n = 4 this gives 1, 2, 1, 2.
        return Enumerable.Range(0, n).Select(i => 1 + i % 2).ToArray();
    }

    static string Kinds()
    {
        // Joins each ball's kind front first. The pusher is the last entry, so every expected
        // string ends with the pusher's kind.
        return string.Join("", Chain().Select(m => m.GetKind()));
    }

    /// <summary>Fires kind at a point beside ball index of the stopped chain: ahead along the path (side 1) or behind (-1).</summary>
    static void ShootBeside(int index, int kind, int side)
    {
        // The chain is frozen first, so the target's step still matches where it stands when the
        // shot arrives.
        MonsterListMgr.Instance.OnFrozenByTutorial();
        Monster target = Chain()[index];
        ShootPoint.Instance.SetNowKind(kind);
        // Half a second after SetNowKind passes before firing, so the shooter fires the kind just
        // set.
        Program.Frames(0.5f);
        // The aim point lies 15 steps from the target along the path. A target at step 200 with
        // side 1 is aimed at step 215, and with side -1 at step 185.
        ShootPoint.Instance.ShootTo(LevelMgr.Instance.GetPosByStep(target.GetStep() + side * 15));
        // One second lets the shot land and any match it causes resolve before the caller reads
        // the chain.
        Program.Frames(1f);
    }

    [Fact]
    public void AShotJoinsTheChainOnTheSideItHits()
    {
        Host.Capture(() =>
        {
            StartLevel("1", 3, 1, 2, 1, 2, 1, 2);
            MonsterListMgr.Instance.speed = 100;
            Program.Frames(5f);
            // The shooter is at x = 0 below the row: a shot comes to a ball left of it from the
            // right, to a ball right of it from the left.
            Assert.True(Chain()[5].transform.position.x < 0 && Chain()[1].transform.position.x > 0);
            // Index 5 holds a 1. Aiming ahead of it puts the 4 between the 2 at index 4 and that
            // 1.
            ShootBeside(5, 4, 1);
            Assert.Equal("312124120", Kinds());
            // Aiming behind the 1 at index 1 puts the 5 right after it.
            ShootBeside(1, 5, -1);
            Assert.Equal("3152124120", Kinds());
            // The last entry is the pusher. Aiming behind it still puts the 6 in front of it, so
            // the pusher stays last.
            ShootBeside(Chain().Count - 1, 6, -1);
            Assert.Equal("31521241260", Kinds());
            // Each insertion pushes the balls apart, so adjacent steps differ by at least one ball
            // size, with 0.01 of tolerance.
            for (int i = 0; i < Chain().Count - 1; i++)
                Assert.True(Chain()[i].GetStep() - Chain()[i + 1].GetStep() >= Monster.Size - 0.01f);
        });
    }

    [Fact]
    public void ThreeOfAKindGoAndTheGapTheyLeaveClosesIntoACombo()
    {
        Host.Capture(() =>
        {
            StartLevel("1", 2, 1, 1, 2, 2, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3);
            Program.Frames(5f);
            // The 1 lands beside the two 1s behind the front 2, making 2,1,1,1,2,2,3,… The three
            // 1s go for 30 points and leave the front 2 alone ahead of a gap.
            ShootBeside(1, 1, 1);
            Assert.StartsWith("222313", Kinds());
            Assert.Equal(30, ScoreMgr.Instance.GetScore());
            Assert.Equal("30", GameObject.Find("UIRoot/Camera/Panel/Top/Score").GetComponent<UILabel>().text);
            // While the chain is frozen, the gap between the front 2 and the pair behind it stays
            // wider than two balls.
            Assert.True(Chain()[0].GetStep() - Chain()[1].GetStep() > Monster.Size * 2);
            MonsterListMgr.Instance.DisFrozen();
            // Unfreezing closes the gap, the front 2 meets 2,2, and that combo adds 60, which
            // makes 90.
            Program.Frames(1f);
            Assert.StartsWith("313131", Kinds());
            Assert.Equal(30 + 60, ScoreMgr.Instance.GetScore());
            // A 2 placed ahead of the front 3 matches nothing, so the score stays at 90.
            ShootBeside(0, 2, 1);
            Assert.StartsWith("2313", Kinds());
            Assert.Equal(90, ScoreMgr.Instance.GetScore());
        });
    }

    [Fact]
    public void ClearingTheChainWinsAndRecordsTheStageSoTheMapOpensTheNext()
    {
        Host.Capture(() =>
        {
            StartLevel("1", 1, 1);
            // The friends list is stored before the win screen is built, so the friend comparison
            // on it shows this entry next to the player's own score.
            PlayerPrefs.SetString(LocalPlayerDAOImpl.FriendsKey, "[{\"playerId\":\"f1\",\"name\":\"Ann\",\"score\":20}]");
            Program.Frames(2f);
            // A third 1 beside the chain's two 1s clears every ball, the pusher included, and so
            // the chain is empty.
            ShootBeside(0, 1, 1);
            Assert.Empty(Chain());
            Assert.True(GameStateController.Instance.IsWin);
            Assert.Equal("1", GameObject.Find("UIRoot/Camera/Panel/GameOverReminder/WinLose").GetComponent<UISprite>().spriteName);
            Program.Frames(2f);
            Assert.Equal("30", GameObject.Find("UIRoot/Camera/Panel/Win/Detail/Score").GetComponent<UILabel>().text);
            Assert.Equal("Ann", GameObject.Find("UIRoot/Camera/Panel/Win/OverFriend/Other/Name").GetComponent<UILabel>().text);
            Assert.Equal("30", GameObject.Find("UIRoot/Camera/Panel/Win/OverFriend/Own/Score").GetComponent<UILabel>().text);
            PlayerStage stage = Player.Instance.GetPlayerStage(1);
            Assert.Equal(1, stage.Star);
            Assert.Equal(30, stage.Score);
            // The win stores stage 1 with 1 star and 30 points and raises MaxStageId to 1, which
            // is what lets the map open stage 2.
            Assert.Equal(1, Player.Instance.MaxStageId);
        });
    }

    [Fact]
    public void ColoursClearedBeforeThePusherRollsInWinWhenItHas()
    {
        Host.Capture(() =>
        {
            // With 22 balls, the pusher has not yet entered when the colour bomb goes off.
            StartLevel("1", Alternating(22));
            Program.Frames(5f);
            // The speed-up is over with the pusher still to come; a colour bomb clears every ball.
            Assert.True(MonsterCreator.Instance.HasNext());
            // STRONGCOLORERASEKIND is fired like any other kind, and the frozen chain is released
            // after it.
            ShootBeside(0, ShootPoint.STRONGCOLORERASEKIND, 1);
            MonsterListMgr.Instance.DisFrozen();
            Program.Frames(2f);
            Assert.True(GameStateController.Instance.IsWin);
        });
    }

    [Fact]
    public void TheWinScreenTheStarsAndTheRecordTakeTheScoreWithTheCoinsLanded()
    {
        Host.Capture(() =>
        {
            // A 1 beside the two 1s clears them for 30, and the closing gap then joins the front 2
            // with 2,2 for 60. The win comes from those two matches.
            StartLevel("1", 2, 1, 1, 2, 2);
            Program.Frames(5f);
            ShootBeside(1, 1, 1);
            MonsterListMgr.Instance.DisFrozen();
            Program.Frames(4f);
            // The two matches give 90 of the 590, and the rest is added in the four seconds before
            // the score is read. The label, the stored record and the 2 stars all take the final
            // total.
            Assert.Equal(590, ScoreMgr.Instance.GetScore());
            Assert.Equal("590", GameObject.Find("UIRoot/Camera/Panel/Win/Detail/Score").GetComponent<UILabel>().text);
            Assert.Equal(590, Player.Instance.GetPlayerStage(1).Score);
            Assert.Equal(2, Player.Instance.GetPlayerStage(1).Star);
        });
    }

    [Fact]
    public void TheChainAtThePathsEndOrTheTimeRunOutLoses()
    {
        Host.Capture(() =>
        {
            StartLevel("1", Alternating(20));
            // At speed 2000 the chain reaches the end of the path within four seconds, which ends
            // the game as a loss.
            MonsterListMgr.Instance.speed = 2000;
            Program.Frames(4f);
            Assert.True(GameStateController.Instance.IsOver());
            Assert.False(GameStateController.Instance.IsWin);
            Assert.Equal("3", GameObject.Find("UIRoot/Camera/Panel/GameOverReminder/WinLose").GetComponent<UISprite>().spriteName);
            string lost = "UIRoot/Camera/Panel/Lost/";
            Assert.Equal("得分:0", GameObject.Find(lost + "Score").GetComponent<UILabel>().text);
            Assert.Equal("0/30", GameObject.Find(lost + "Mission0/Text").GetComponent<UILabel>().text);
            Assert.Equal("failed", GameObject.Find(lost + "Mission0/State").GetComponent<UISprite>().spriteName);
            Assert.Equal("300", GameObject.Find(lost + "Mission1/Text").GetComponent<UILabel>().text);
            Assert.Equal("failed", GameObject.Find(lost + "Mission1/State").GetComponent<UISprite>().spriteName);
            // A loss stores no record for the stage.
            Assert.Null(Player.Instance.GetPlayerStage(1));

            StartLevel("2", Alternating(20));
            Program.Frames(5f);
            float left = GameStateController.Instance.GetLeftTime();
            Program.Frames(1f);
            // Stage 2 is timed, and its clock falls by one second, within 0.05, for each second of
            // frames.
            Assert.InRange(GameStateController.Instance.GetLeftTime(), left - 1.05f, left - 0.95f);
            // The label shows the time left after that extra second as minutes and seconds. Left
            // at 85.2 before the second becomes 84.2, and CeilToInt(85.2 - 61) = 25 shows "1:25".
            Assert.Equal("1:" + Mathf.CeilToInt(left - 61), GameObject.Find("UIRoot/Camera/Panel/Top/Time").GetComponent<UILabel>().text);
            // This leaves 1.5 seconds, so the game is still running after one more second and over
            // after two.
            GameStateController.Instance.AddTime(1.5f - GameStateController.Instance.GetLeftTime());
            Program.Frames(1f);
            Assert.False(GameStateController.Instance.IsOver());
            Program.Frames(1f);
            Assert.True(GameStateController.Instance.IsOver());
            Assert.Equal("0:00", GameObject.Find("UIRoot/Camera/Panel/Top/Time").GetComponent<UILabel>().text);
            // Time bought after the loss: the level goes on with the item's 15 seconds.
            int balls = Chain().Count;
            // The "TimeContinue" message reverses the loss right away: the state is RUN again and
            // ten balls are taken off the chain.
            Messenger.Broadcast("TimeContinue");
            Assert.Equal(GameState.RUN, GameStateController.Instance.GetGameState());
            Assert.Equal(balls - 10, Chain().Count);
            Program.Frames(3f);
            Assert.Null(GameObject.Find("UIRoot/Camera/Panel/Lost"));
            Assert.Equal("0:13", GameObject.Find("UIRoot/Camera/Panel/Top/Time").GetComponent<UILabel>().text);
        });
    }

    [Fact]
    public void TheMenuHoldsTheChainAndWinningAChaptersLastStageOpensTheNextChapter()
    {
        Host.Capture(() =>
        {
            // Stage 6 is the last stage of chapter 1, which is why winning it moves CurChapter to
            // 2.
            StartLevel("6", 1, 1);
            Program.Frames(2f);
            // The menu button pauses the chain, and a second of frames does not move its front
            // step.
            GameObject.Find("UIRoot/Camera/Panel/Top/MenuButton").SendMessage("OnClick");
            float front = Chain()[0].GetStep();
            Program.Frames(1f);
            Assert.Equal(front, Chain()[0].GetStep());
            GameObject.Find("UIRoot/Camera/Panel/Menu/ContinueButton").SendMessage("OnClick");
            // The lifted finger of the button press fires nothing.
            FingerGestures.Touch(480, 600);
            Program.Frames(0.5f);
            Assert.True(Chain()[0].GetStep() > front);
            // After the touch the chain still has its two 1s and the pusher.
            Assert.Equal(3, Chain().Count);
            Assert.Equal(1, Player.Instance.CurChapter);
            ShootBeside(0, 1, 1);
            Assert.True(GameStateController.Instance.IsWin);
            Program.Frames(2f);
            Assert.Equal(2, Player.Instance.CurChapter);
            Assert.Equal(6, Player.Instance.MaxStageId);
        });
    }

    [Fact]
    public void LevelUpPanelAndDetailPanelShowWhatTheirSetUpIsGiven()
    {
        Host.Capture(() =>
        {
            StartLevel("1");
            // The panels below read this stored record. The level number shown by the level-up
            // panel is this record's StageId, 4.
            Player.Instance.AddPlayerStage(new PlayerStage { ChapterId = 1, StageId = 4, Star = 2 });
            GameObject win = InGameUI.Instance.winPanel;
            win.SetActive(true);
            LevelUpPanel levelUp = win.transform.Find("LevelUp").GetComponent<LevelUpPanel>();
            levelUp.gameObject.SetActive(true);
            // The arguments land in three texts: the two rewards, formatted as " X value", and the
            // score bonus shown as a percentage with one decimal, so 12.34 becomes 12.3.
            levelUp.SetUp(5, 100, 2, 12.34f);
            Assert.Equal("gold", levelUp.rewardSpr1.spriteName);
            Assert.Equal(" X 5 X 100", levelUp.rewardText1.text);
            Assert.Equal(" X 2", levelUp.rewardText2.text);
            Assert.Equal("分数加成: 12.3%", levelUp.addScoreText.text);
            Assert.Equal("4", levelUp.lnc.numberText.text);
            // When every argument is zero, the first reward text is left empty.
            levelUp.SetUp(0, 0, 0, 0);
            Assert.Equal("", levelUp.rewardText1.text);
            // The detail panel's three arguments become its Score, Gold and Exp labels, in that
            // order.
            InGameUI.Instance.detailPanel.SetUp(1234, 5, 12);
            Assert.Equal("1234", GameObject.Find("UIRoot/Camera/Panel/Win/Detail/Score").GetComponent<UILabel>().text);
            Assert.Equal("5", GameObject.Find("UIRoot/Camera/Panel/Win/Detail/Gold").GetComponent<UILabel>().text);
            Assert.Equal("12", GameObject.Find("UIRoot/Camera/Panel/Win/Detail/Exp").GetComponent<UILabel>().text);
        });
    }

    [Fact]
    public void AnIcedBallOnlyLosesItsIceInAMatchAndAnEatingBallSwallowsAShot()
    {
        Host.Capture(() =>
        {
            StartLevel("1", 1, 1, 2, 3, 2, 3, 2, 3);
            MonsterListMgr.Instance.speed = 100;
            Program.Frames(5f);
            // The front ball is iced before a 1 is fired beside the 1 behind it.
            MonsterListMgr.Instance.OnIce(Chain()[0], 1);
            ShootBeside(1, 1, 1);
            // Three 1s line up, but the iced front ball stays in the chain and only loses its ice.
            // The other two go and score 20.
            Assert.Equal("12323230", Kinds());
            Assert.Equal(SpecialState.NULL, Chain()[0].Special);
            Assert.Equal(20, ScoreMgr.Instance.GetScore());
            // A ball marked EAT swallows the 3 aimed next to it: the kinds are unchanged and the
            // ball's mark goes back to NULL.
            Chain()[0].SetSpecial(SpecialState.EAT);
            ShootBeside(0, 3, 1);
            Assert.Equal("12323230", Kinds());
            Assert.Equal(SpecialState.NULL, Chain()[0].Special);
        });
    }
}
