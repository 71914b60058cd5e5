/*
 * Runs the game from its start. The first test feeds a script of tap, show and quit commands to
 * Program.Run and checks the captured output. The second checks that pressing a skill button
 * leaves no finger down, so one touch fires exactly one ball.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartLoadsTheMainSceneAndTakesTaps()
    {
        Host.FreshStart();
        string output = Host.Capture(() => Program.Run(new StringReader(
            "tap UIRoot/Camera/Panel/StartButton\ntap UIRoot/Camera/Panel/TutorialModule/CloseButton\ntap UIRoot/Camera/Panel/Nothing\ntap UIRoot/Camera/Panel/Top/SettingButton\nshow\nquit\ntap never")));
        // A tap on a missing path prints an error line rather than stopping the run.
        Assert.Contains("tap: no active object at UIRoot/Camera/Panel/Nothing", output);
        Assert.Contains("UIRoot/Camera/Panel/SettingModule/Title: Settings", output);
        Assert.Contains("UIRoot/Camera/Panel/Top/Gold: 1000", output);
        Assert.Contains("UIRoot/Camera/Panel/Top/Live: 30", output);
    }

    [Fact]
    public void ASkillButtonsTapLiftsItsFingerSoTheNextTouchFiresOneBall()
    {
        Host.FreshStart();
        Scenes.Register();
        LevelMgr.Instance.LevelToLoad = "1";
        Engine.LoadScene("1");
        Program.Frames(5f);
        Program.Tap("UIRoot/Camera/Panel/SkillButton1");
        FingerGestures.Touch(480, 600);
        Assert.Single((Monster[])UnityEngine.Object.FindSceneObjectsOfType(typeof(Monster)), m => m.myState == MonsterState.FLYING);
    }
}
