/*
 * Checks the title and main scenes: starting with or without a stored openid, the platform button,
 * and login messages sent to PlatformLogin. It also checks the Loading scene between levels, the
 * settings menu and the first-run tutorial prompt. Open registers the scenes, loads one and runs
 * 0.1 seconds, and Tap clicks and runs 0.1 seconds, so each result can be read at once.
 * Host.Restart checks what PlayerPrefs and player data keep.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
    const string Panel = "UIRoot/Camera/Panel/";

    static void Open(string scene)
    {
        Scenes.Register();
        Engine.LoadScene(scene);
        Program.Frames(0.1f);
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive path, so tapping a hidden button
    /// throws NullReferenceException instead of doing nothing.
    /// </summary>
    static void Tap(string path)
    {
        GameObject.Find(path).SendMessage("OnClick");
        Program.Frames(0.1f);
    }

    [Fact]
    public void TheStartShowsTheTitleAndItsStartButtonEntersTheMainMenu()
    {
        Host.FreshStart();
        // An openid already stored makes the plain start button count as a platform login.
        PlayerPrefs.SetString("openid", "OPENID");
        string output = Host.Capture(() => Program.Run(new StringReader("show\ntap " + Panel + "StartButton\n")));
        Assert.Contains(Panel + "StartButton/Label: 开始游戏", output);
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find(Panel + "StartButton"));
        Assert.True(Player.Instance.IsPlatformLogin);
    }

    [Fact]
    public void WithoutAStoredPlatformIdTheStartIsNotAPlatformLogin()
    {
        Host.FreshStart();
        Open("title");
        Tap(Panel + "StartButton");
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.False(Player.Instance.IsPlatformLogin);
    }

    [Fact]
    public void ThePlatformButtonSignsInAndTheReceiverKeepsTheTokens()
    {
        Host.FreshStart();
        Open("title");
        // logoutEnter is set first so the test can see the sign-in clear it.
        LevelMgr.Instance.logoutEnter = true;
        Tap(Panel + "PlatformButton/Button");
        Player player = Player.Instance;
        // The sign-in gives a 32-character id and stores each of the five token keys, with
        // pay_token equal to the player's.
        Assert.Equal(32, player.PlatformId.Length);
        Assert.False(player.IsCache);
        Assert.False(LevelMgr.Instance.logoutEnter);
        Assert.Equal("android", player.Pf);
        foreach (string key in new[] { "openid", "access_token", "pay_token", "pf", "pfkey" })
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString(key)));
        Assert.Equal(player.PayToken, PlayerPrefs.GetString("pay_token"));

        // After the restart the same id is read back and IsCache turns true.
        Host.Restart();
        Assert.Equal(player.PlatformId, Player.Instance.PlatformId);
        Assert.True(Player.Instance.IsCache);
    }

    [Fact]
    public void ALoginReplyThatIsNotJsonOrLacksAKeyAsksToRetry()
    {
        Host.FreshStart();
        Open("title");
        LevelMgr.Instance.logoutEnter = true;
        // A reply that is not JSON and one holding only openid must both raise the retry dialog,
        // which OK removes. Afterwards logoutEnter is still set and no openid is stored.
        foreach (string reply in new[] { "not json", "{\"openid\":\"A\"}" })
        {
            Engine.UnitySendMessage("PlatformLogin", "LoginMessage", reply);
            Program.Frames(0.1f);
            Assert.Equal("QQ 拉取信息失败，请重试", GameObject.Find(Panel + "Dialog/Message").GetComponent<UILabel>().text);
            Tap(Panel + "Dialog/OkButton");
            Assert.Null(GameObject.Find(Panel + "Dialog"));
        }
        Assert.True(LevelMgr.Instance.logoutEnter);
        Assert.False(PlayerPrefs.HasKey("openid"));
    }

    [Fact]
    public void IOSDidLoginTakesTokenThenOpenid()
    {
        Host.FreshStart();
        Open("title");
        // The message carries the token first and the openid second, split at the comma.
        Engine.UnitySendMessage("PlatformLogin", "DidLogin", "TOKEN,OPENID");
        Program.Frames(0.1f);
        Assert.Equal("OPENID", Player.Instance.PlatformId);
        Assert.Equal("TOKEN", Player.Instance.AccessToken);
        Assert.Equal("OPENID", PlayerPrefs.GetString("openid"));
        Assert.Equal("TOKEN", PlayerPrefs.GetString("access_token"));
    }

    [Fact]
    public void LoadLevelByLoadingPassesThroughTheLoadingScene()
    {
        Host.FreshStart();
        Open("title");
        SoundMgr.Instance.LoadMusic("m1");
        // The Loading scene replaces the title and the music stops at once. Loading is still up at
        // 1.6 seconds and MainScene is loaded by 2.1.
        LevelMgr.Instance.LoadLevelByLoading("MainScene");
        Program.Frames(0.1f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Null(GameObject.Find(Panel + "StartButton"));
        Assert.False(SoundMgr.Instance.transform.Find("m1").GetComponent<AudioSource>().isPlaying);
        Program.Frames(1.5f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Program.Frames(0.5f);
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find(Panel + "Label"));
        Assert.NotNull(GameObject.Find(Panel + "CenterAnchor/Setting/SettingButton"));
    }

    [Fact]
    public void TheSettingsMenuSlidesAndSwitchesSoundAndShowsHelpAndVersion()
    {
        Host.FreshStart();
        Open("MainScene");
        string menu = Panel + "CenterAnchor/Setting/";
        SoundMgr.Instance.LoadMusic("m4");
        AudioSource music = SoundMgr.Instance.transform.Find("m4").GetComponent<AudioSource>();
        Program.Frames(0.2f);
        Tap(menu + "SettingButton");
        Tap(menu + "SettingButton"); // during the slide: ignored
        Program.Frames(1f);
        // After the slide, the panel rests at (50, 50, 0) and isCanTap is off.
        Assert.Equal(new Vector3(50, 50, 0), GameObject.Find(menu + "SettingPanel").transform.localPosition);
        Assert.False(Player.Instance.isCanTap);

        // Music off mutes the source, writes musicFlag 0 and swaps the sprite; voice off writes
        // voiceFlag 0.
        Tap(menu + "SettingPanel/Button-Music");
        Assert.True(music.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("musicFlag"));
        Assert.Equal("btn-setting-music-close", GameObject.Find(menu + "SettingPanel/Button-Music").GetComponent<UISprite>().spriteName);
        Tap(menu + "SettingPanel/Button-Voice");
        Assert.Equal(0, PlayerPrefs.GetInt("voiceFlag"));

        Tap(menu + "SettingPanel/Button-Help");
        // The help grid names its first entry 0000.
        Assert.Equal("技能1", GameObject.Find(menu + "SettingHelp/List/ScrollView/Grid/0000/NameLabel").GetComponent<UILabel>().text);
        Assert.Equal("技能1的说明", GameObject.Find(menu + "SettingHelp/List/ScrollView/Grid/0000/DescriptionLabel").GetComponent<UILabel>().text);
        Assert.Equal("skill_1", GameObject.Find(menu + "SettingHelp/List/ScrollView/Grid/0000/ItemSkill").GetComponent<UISprite>().spriteName);
        Tap(menu + "SettingHelp/CloseButton");
        Tap(menu + "SettingPanel/Button-Info");
        Assert.Equal("当前版本：1.0.0", GameObject.Find(menu + "SettingInfo/Version").GetComponent<UILabel>().text);
        Tap(menu + "SettingInfo/CloseButton");

        // A touch outside the open panel removes it within a second.
        FingerGestures.Touch(10, 10);
        Program.Frames(1f);
        Assert.Null(GameObject.Find(menu + "SettingPanel"));

        // SetMusicOn(true) followed by a fresh MainScene load still leaves the source muted.
        SoundMgr.Instance.SetMusicOn(true);
        Open("MainScene");
        Assert.True(music.mute);
    }

    [Fact]
    public void TheTutorialPromptStartsLevelMinus2OrIsClosedForGood()
    {
        Host.FreshStart();
        Open("title");
        // Start, then the prompt's start, goes through Loading to level -2 within two seconds.
        Tap(Panel + "StartButton");
        Tap(Panel + "TutorialModule/StartButton");
        Assert.Equal("Loading", Application.loadedLevelName);
        Program.Frames(2f);
        Assert.Equal("-2", Application.loadedLevelName);

        // After a restart the prompt shows again and the top bar stays hidden until the prompt is
        // closed, which sets GuideDone.
        Host.Restart();
        Open("MainScene");
        Assert.Null(GameObject.Find(Panel + "Top"));
        Tap(Panel + "TutorialModule/CloseButton");
        Assert.True(Player.Instance.GuideDone);
        Assert.NotNull(GameObject.Find(Panel + "Top"));

        // GuideDone survives the next restart, and the prompt no longer appears.
        Host.Restart();
        Open("MainScene");
        Assert.True(Player.Instance.GuideDone);
        Assert.Null(GameObject.Find(Panel + "TutorialModule"));
    }
}
