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
    }
}
