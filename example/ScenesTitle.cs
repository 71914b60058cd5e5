// The host's scene builders for the title, the Loading scene and the main menu's title-issue
// parts (settings menu, tutorial prompt, platform payment).
using UnityEngine;

public static partial class Scenes
{
    static void RegisterTitle()
    {
        Engine.RegisterScene("title", Title);
        Engine.RegisterScene("Loading", Loading);
    }

    /// <summary>The Loading scene: its script loads LevelMgr.LevelToLoad; a background camera.</summary>
    static void Loading()
    {
        GameObject panel = CameraPanel();
        panel.AddComponent<Loading>().progressBar = Child(panel.transform, "ProgressBar").AddComponent<UISlider>();
        Label(panel.transform, "Label", "加载中...");
        GameObject background = Child(null, "Background");
        background.AddComponent<LoadingBackground>().camera = background.AddComponent<Camera>();
    }

    /// <summary>The title: start and platform login buttons; the root objects LevelMgr and PlatformLogin.</summary>
    static void Title()
    {
        Child(null, "LevelMgr").AddComponent<LevelMgr>();

        GameObject login = Child(null, "PlatformLogin");
        login.AddComponent<PlatformLogin>();
        LoginServer server = login.AddComponent<LoginServer>();
        login.AddComponent<TencentIOSReceiver>().loginServer = server;
        TencentAndroidReceiver android = login.AddComponent<TencentAndroidReceiver>();
        android.loginServer = server;

        GameObject panel = CameraPanel();
        GameObject start = Child(panel.transform, "StartButton");
        start.AddComponent<StartButton>();
        Label(start.transform, "Label", "开始游戏");
        PlatformButton platform = Child(panel.transform, "PlatformButton").AddComponent<PlatformButton>();
        Button(platform.transform, "Button", platform.Login);
        Label(platform.transform, "Label", "QQ登录");
        android.dialog = MessageBox(panel.transform);
    }

    /// <summary>The message box, hidden: a message, OK and Cancel.</summary>
    static Dialog MessageBox(Transform parent)
    {
        Dialog dialog = Child(parent, "Dialog").AddComponent<Dialog>();
        dialog.messageLabel = Label(dialog.transform, "Message", "");
        Label(Button(dialog.transform, "OkButton", dialog.OK).transform, "Label", "确定");
        dialog.cancelButton = Button(dialog.transform, "CancelButton", dialog.Cancel).gameObject;
        Label(dialog.cancelButton.transform, "Label", "取消");
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    /// <summary>The main menu's parts of the title issue: the settings menu (in the shop's
    /// CenterAnchor), the tutorial prompt (hidden until the scene opens it) and the root object
    /// PlatformPay with its bonus dialog.</summary>
    static void MainSceneTitleParts(MainSceneScript main, GameObject top)
    {
        SettingMenu(main.transform.Find("CenterAnchor"));

        TutorialModuleScript tutorial = Child(main.transform, "TutorialModule").AddComponent<TutorialModuleScript>();
        tutorial.topObj = top;
        Label(tutorial.transform, "Title", "新手教程");
        Label(Button(tutorial.transform, "StartButton", tutorial.StartTutorial).transform, "Label", "开始教程");
        Label(Button(tutorial.transform, "CloseButton", tutorial.Close).transform, "Label", "关闭");
        tutorial.gameObject.SetActive(false);
        main.modules[(int)Module.Tutorial] = tutorial;

        GameObject pay = Child(null, "PlatformPay");
        pay.AddComponent<AndroidPlatformPay>();
        BonusDialog(pay.transform);
    }

    /// <summary>The settings corner menu: its button, the sliding panel with music, voice, help and
    /// about (a finger finds each by its collider), taps on the panel closing it; the help list and
    /// the about page, hidden.</summary>
    static void SettingMenu(Transform anchor)
    {
        GameObject setting = Child(anchor, "Setting");
        Child(setting.transform, "SettingButton").AddComponent<UIButton>();
        GameObject panel = Child(setting.transform, "SettingPanel");
        TapRecognizer tap = panel.AddComponent<TapRecognizer>();
        tap.Raycaster = panel.AddComponent<ScreenRaycaster>();
        tap.EventMessageTarget = setting;
        float y = 0;
        foreach (string name in new[] { "Button-Music", "Button-Voice", "Button-Info", "Button-Help" })
        {
            GameObject button = Place(Child(panel.transform, name), 0, y -= 70);
            button.AddComponent<UIButton>();
            button.AddComponent<UISprite>();
            button.AddComponent<BoxCollider>();
        }

        SettingHelp help = Child(setting.transform, "SettingHelp").AddComponent<SettingHelp>();
        help.cellMgr = FriendList(help.transform, "List", Child(null, "Row").AddComponent<SettingHelpCell>(), "ItemSkill", "NameLabel", "DescriptionLabel");
        Button(help.transform, "CloseButton", help.Close);
        help.gameObject.SetActive(false);

        SettingInfo info = Child(setting.transform, "SettingInfo").AddComponent<SettingInfo>();
        info.backgroundSprite = Child(info.transform, "Background").AddComponent<UISprite>();
        info.bottomSprite = Child(info.transform, "Bottom").AddComponent<UISprite>();
        info.companyLogosObj = Child(info.transform, "CompanyLogos");
        info.descriptionLabel = Label(info.transform, "Description", "");
        info.versionLabel = Label(info.transform, "Version", "");
        info.button = Button(info.transform, "CloseButton", info.Close);
        info.gameObject.SetActive(false);
        setting.AddComponent<Setting>();
    }
}
