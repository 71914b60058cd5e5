// The host's scene builders for the title, the Loading scene and the main menu's title-issue
// parts (settings menu, tutorial prompt, platform payment).
using UnityEngine;

public static partial class Scenes
{
    static void RegisterTitle()
    {
        Engine.RegisterScene("title", Title);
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

        GameObject root = Child(null, "UIRoot");
        GameObject camera = Child(root.transform, "Camera");
        camera.AddComponent<Camera>();
        GameObject panel = Child(camera.transform, "Panel");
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

    /// <summary>The main menu's parts of the title issue: the tutorial prompt (hidden until the
    /// scene opens it) and the root object PlatformPay with its bonus dialog.</summary>
    static void MainSceneTitleParts(MainSceneScript main, GameObject top)
    {
        TutorialModuleScript tutorial = Child(main.transform, "TutorialModule").AddComponent<TutorialModuleScript>();
        tutorial.topObj = top;
        Label(tutorial.transform, "Title", "新手教程");
        Label(Button(tutorial.transform, "StartButton", tutorial.StartTutorial).transform, "Label", "开始教程");
        Label(Button(tutorial.transform, "CloseButton", tutorial.Close).transform, "Label", "关闭");
        tutorial.gameObject.SetActive(false);
        main.modules[(int)Module.Tutorial] = tutorial;

        GameObject pay = Child(null, "PlatformPay");
        pay.AddComponent<AndroidPlatformPay>();
        BonusDialog bonus = Child(pay.transform, "BonusDialog").AddComponent<BonusDialog>();
        bonus.itemPre = Label(bonus.transform, "Item", "");
        Label(Button(bonus.transform, "OkButton", bonus.Close).transform, "Label", "确定");
        bonus.gameObject.SetActive(false);
    }
}
