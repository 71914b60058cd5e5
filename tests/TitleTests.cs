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

    static void Tap(string path)
    {
        GameObject.Find(path).SendMessage("OnClick");
        Program.Frames(0.1f);
    }

    [Fact]
    public void TheStartShowsTheTitleAndItsStartButtonEntersTheMainMenu()
    {
        Host.FreshStart();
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
        LevelMgr.Instance.logoutEnter = true;
        Tap(Panel + "PlatformButton/Button");
        Player player = Player.Instance;
        Assert.Equal(32, player.PlatformId.Length);
        Assert.False(player.IsCache);
        Assert.False(LevelMgr.Instance.logoutEnter);
        Assert.Equal("android", player.Pf);
        foreach (string key in new[] { "openid", "access_token", "pay_token", "pf", "pfkey" })
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString(key)));
        Assert.Equal(player.PayToken, PlayerPrefs.GetString("pay_token"));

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
        Engine.UnitySendMessage("PlatformLogin", "DidLogin", "TOKEN,OPENID");
        Program.Frames(0.1f);
        Assert.Equal("OPENID", Player.Instance.PlatformId);
        Assert.Equal("TOKEN", Player.Instance.AccessToken);
        Assert.Equal("OPENID", PlayerPrefs.GetString("openid"));
        Assert.Equal("TOKEN", PlayerPrefs.GetString("access_token"));
    }

    [Fact]
    public void TheTutorialPromptStartsLevelMinus2OrIsClosedForGood()
    {
        Host.FreshStart();
        Open("title");
        Tap(Panel + "StartButton");
        Tap(Panel + "TutorialModule/StartButton");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("-2", LevelMgr.Instance.LevelToLoad);

        Host.Restart();
        Open("MainScene");
        Assert.Null(GameObject.Find(Panel + "Top"));
        Tap(Panel + "TutorialModule/CloseButton");
        Assert.True(Player.Instance.GuideDone);
        Assert.NotNull(GameObject.Find(Panel + "Top"));

        Host.Restart();
        Open("MainScene");
        Assert.True(Player.Instance.GuideDone);
        Assert.Null(GameObject.Find(Panel + "TutorialModule"));
    }
}
