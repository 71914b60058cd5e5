/*
 * Exercises the chapter screen, the level map and the stage preparation panel by sending OnClick
 * to objects found by path, and reads tk2d animation clip names and labels to see each stage's
 * state. Stage records are placed on the Player singleton before the scenes load, so the map is
 * built from them. Win plays a stage to victory with a scripted chain of two balls, then quits to
 * the map, which lets a test walk through successive stages. Some assertions sit outside
 * Host.Capture and read state that the captured scenario left behind.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapTests
{
    const string Map = "UIRoot/LevelChooseMap/";
    const string Panel = "UIRoot/BackgroundCamera/FighterPreparedPanel/";

    static void Tap(string path)
    {
        // With DontRequireReceiver, a tap on an object that has no OnClick handler does nothing
        // and raises no error.
        GameObject.Find(path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    static void Stage(int stageId, int star, int gold)
    {
        // Every record is for chapter 1. Gold is the amount already collected on the stage, and
        // the map subtracts it from the stage's gold to show what is left.
        Player.Instance.AddPlayerStage(new PlayerStage { ChapterId = 1, StageId = stageId, Star = star, Gold = gold });
    }

    /// <summary>The level map of chapter 1, through the chapter screen.</summary>
    static void OpenMap()
    {
        Scenes.Register();
        Engine.LoadScene("ChapterChooseScene");
        Program.Frames(0.1f);
        // Level maps are reached only through the chapter screen, with a tenth of a second after
        // each step so the scene load finishes.
        Tap("UIRoot/Camera/Panel/Chapter1");
        Program.Frames(0.1f);
    }

    static string Clip(string path)
    {
        GameObject go = GameObject.Find(path);
        // Returns null when the object is absent, so a test can check that a part of a stage
        // button is hidden.
        return go == null ? null : go.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Stage level played from a chain of two 1s, won by a 1 shot; the win screen's quit goes to the map.</summary>
    static void Win(int level)
    {
        Scenes.Register();
        LevelMgr.Instance.LevelToLoad = level.ToString();
        Engine.LoadScene(level.ToString());
        // The list is already in the order the tutorial setter takes, with the front ball last.
        // The two 1s are the front of the chain and the 0 is its last entry.
        MonsterListMgr.Instance.SetRemoveListForTutorial(new List<int> { 0, 1, 1 });
        Program.Frames(3f);
        ShootPoint.Instance.SetNowKind(1);
        // The shot is aimed straight at the front ball, and a third 1 clears the chain.
        ShootPoint.Instance.ShootTo(MonsterListMgr.Instance.GetMyList()[0].transform.position);
        Program.Frames(3f);
        Tap("UIRoot/Camera/Panel/Win/QuitButton");
        Program.Frames(0.1f);
    }

    [Fact]
    public void EachStageWonFrom16To20OpensTheNextStage17ThenChapter4AndStage21()
    {
        Host.FreshStart();
        Player.Instance.CurChapter = 3;
        // Stages 1 to 15 are recorded as won, so stage 16 is the next one open in chapter 3.
        for (int i = 1; i <= 15; i++)
            Stage(i, 1, 0);
        Host.Capture(() =>
        {
            for (int level = 16; level <= 20; level++)
            {
                Win(level);
                Tap(Map + "Level" + (level + 1));
                // Each win opens the following stage, and tapping it fills the panel label, which
                // holds two spaces.
                Assert.Equal("Level  " + (level + 1), Text(Panel + "Level"));
            }
        });
        // Player state outlives Host.Capture, and winning stage 20 has moved the player to chapter
        // 4.
        Assert.Equal(4, Player.Instance.CurChapter);
    }

    [Fact]
    public void Chapter1OpensTheLevelMapAndBackReturnsToTheMenu()
    {
        Host.FreshStart();
        Host.Capture(() =>
        {
            Scenes.Register();
            Engine.LoadScene("MainScene");
            Program.Frames(0.1f);
            Tap("UIRoot/Camera/Panel/MainModuleFrame/PlayButton");
            Program.Frames(0.1f);
            Tap("UIRoot/Camera/Panel/Chapter1");
            Program.Frames(0.1f);
            Assert.Equal("LevelChooseScene", Application.loadedLevelName);
            Tap("UIRoot/ForegroundCamera/UIPanel/BackButton");
            Program.Frames(0.1f);
            Assert.Equal("ChapterChooseScene", Application.loadedLevelName);
            Tap("UIRoot/Camera/Panel/BackButton");
            Program.Frames(0.1f);
            Assert.Equal("MainScene", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("UIRoot/Camera/Panel/MainModuleFrame/PlayButton"));
        });
    }

    [Fact]
    public void TheMapShowsEachStageStateStarsTypeAndGoldLeft()
    {
        Host.FreshStart();
        Stage(1, 3, 0);
        Stage(2, 2, 0);
        Host.Capture(OpenMap);
        // The 5 is the 3 and 2 stars of the two records.
        Assert.Equal("5/9", Text("UIRoot/ForegroundCamera/UIPanel/Stars"));
        Assert.Equal("1", GameObject.Find(Map + "Level1/Label").GetComponent<tk2dTextMesh>().shownText);
        Assert.Equal("3", Clip(Map + "Level1/Anim"));
        Assert.Equal("lan", Clip(Map + "Level1/StateAnim"));
        // A stage with no type shows no type animation.
        Assert.Null(GameObject.Find(Map + "Level1/TypeAnim"));
        Assert.Equal("2", Clip(Map + "Level2/Anim"));
        Assert.Equal("time", Clip(Map + "Level2/TypeAnim"));
        // Stage 3, the next to play, is open: no stars yet, a gold stage with all its 30 gold left.
        Assert.Null(GameObject.Find(Map + "Level3/Anim"));
        Assert.Equal("gold", Clip(Map + "Level3/TypeAnim"));
        Assert.Equal("30", GameObject.Find(Map + "Level3/Gold/Label").GetComponent<tk2dTextMesh>().shownText);
        // Only the next stage to play shows a gold label. Stage 2 is already won, so it has none.
        Assert.Null(GameObject.Find(Map + "Level2/Gold"));
        Assert.Equal("hui", Clip(Map + "Level4/StateAnim"));
        // Stage 4 is locked, so it shows the "hui" state and no number label.
        Assert.Null(GameObject.Find(Map + "Level4/Label"));
        Assert.Null(GameObject.Find(Map + "Level7"));
    }

    [Fact]
    public void GoldLeftNeverGoesBelowZero()
    {
        Host.FreshStart();
        Stage(3, 1, 45);
        Host.Capture(OpenMap);
        // The 45 collected is more than the stage offers, and the label stops at 0 rather than
        // going negative.
        Assert.Equal("0", GameObject.Find(Map + "Level3/Gold/Label").GetComponent<tk2dTextMesh>().shownText);
    }

    [Fact]
    public void ThePanelShowsTheStageAndPlaySpendsALifeUnlessThereIsNone()
    {
        Host.FreshStart();
        Stage(1, 1, 0);
        string output = Host.Capture(() =>
        {
            OpenMap();
            Tap(Map + "Level2");
            Program.Frames(0.1f);
            // An open panel sits at the origin. Closing it moves it up to y = 1000.
            Assert.Equal(Vector3.zero, GameObject.Find(Panel).transform.localPosition);
            Assert.Equal("Level  2", Text(Panel + "Level"));
            UISprite thumbnail = GameObject.Find(Panel + "Map").GetComponent<UISprite>();
            Assert.Equal("chapter1-2", thumbnail.spriteName);
            // The thumbnail's sprite name has to exist in its atlas, not just be set.
            Assert.NotNull(thumbnail.atlas.GetSprite(thumbnail.spriteName));
            Assert.Equal("在90秒内过关", Text(Panel + "Task2/Label"));
            Assert.Null(GameObject.Find(Panel + "Task3"));
            // The panel keeps the map from taking taps until it is closed.
            Tap(Map + "Level1");
            Assert.Equal("Level  2", Text(Panel + "Level"));
            Tap(Panel + "CloseButton");
            Assert.Equal(new Vector3(0, 1000, 0), GameObject.Find(Panel).transform.localPosition);
            Tap(Map + "Level1");
            Assert.Equal("Level  1", Text(Panel + "Level"));
            Tap(Panel + "PlayButton");
            Program.Frames(0.1f);
        });
        // One play takes one life, leaving 29. Taking 29 more leaves 0.
        Assert.Equal(29, Player.Instance.Live);
        Assert.Equal("1", LevelMgr.Instance.LevelToLoad);
        // Play goes through the Loading scene, and the stage scene is loaded 2.5 seconds later.
        Assert.Equal("Loading", Application.loadedLevelName);
        Host.Capture(() => Program.Frames(2.5f));
        Assert.Equal("1", Application.loadedLevelName);

        Player.Instance.AddLive(-29);
        Host.Capture(() =>
        {
            OpenMap();
            Tap(Map + "Level1");
            Assert.Equal("Level  1", Text(Panel + "Level"));
            // With no lives, the panel still opens but has no play button.
            Assert.Null(GameObject.Find(Panel + "PlayButton"));
        });
        Assert.Equal(0, Player.Instance.Live);
    }

    [Fact]
    public void TheDialogShowsItsMessageAndBlocksTapsForAMomentAfterOk()
    {
        Host.FreshStart();
        Host.Capture(() =>
        {
            OpenMap();
            Tap(Map + "Level3");
            // Stage 3 is locked on a fresh start, so tapping it shows the dialog instead of the
            // panel.
            Assert.Equal(LevelChooseMap.LockedMessage, Text("UIRoot/ForegroundCamera/UIPanel/LevelChooseDialog/Message"));
            Tap(Map + "Level1");
            Assert.Equal("", Text(Panel + "Level"));
            Tap("UIRoot/ForegroundCamera/UIPanel/LevelChooseDialog/OKButton");
            Tap(Map + "Level1");
            // Right after OK the map still ignores taps, and two tenths of a second later it takes
            // them again.
            Assert.Equal("", Text(Panel + "Level"));
            Program.Frames(0.2f);
            Tap(Map + "Level1");
            Assert.Equal("Level  1", Text(Panel + "Level"));
        });
    }

    [Fact]
    public void ASignInStartedBeforeTheMapLocksItUntilItsReplyComes()
    {
        Host.FreshStart();
        Host.Capture(() =>
        {
            Scenes.Register();
            Engine.LoadScene("ChapterChooseScene");
            Program.Frames(0.1f);
            // The loading message for a sign-in is sent while the chapter screen is showing,
            // before the map exists, and the map it then opens still ignores taps.
            Messenger<string, int>.Broadcast("NetLoadingOpen", CommandConstants.AUTH, 1);
            Tap("UIRoot/Camera/Panel/Chapter1");
            Program.Frames(0.1f);
            Tap(Map + "Level1");
            Assert.Equal("", Text(Panel + "Level"));
            // Only the close message makes the map take taps again.
            Messenger.Broadcast("NetLoadingClose");
            Tap(Map + "Level1");
            Assert.Equal("Level  1", Text(Panel + "Level"));
        });
    }
}
