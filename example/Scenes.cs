// The host's scene builders: for each scene the game loads, the objects that its scripts look up
// by path or are wired to, with the real components, as the scene file would hold them.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("MainScene", MainScene);
        RegisterTitle();
        RegisterLevels();
        RegisterBosses();
        RegisterMap();
        RegisterRing();
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    static UILabel Label(Transform parent, string name, string text)
    {
        UILabel label = Child(parent, name).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UIButton Button(Transform parent, string name, EventDelegate.Callback onClick)
    {
        UIButton button = Child(parent, name).AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(onClick));
        return button;
    }

    /// <summary>UIRoot/Camera/Panel, the NGUI camera's panel.</summary>
    static GameObject CameraPanel()
    {
        GameObject camera = Child(Child(null, "UIRoot").transform, "Camera");
        camera.AddComponent<Camera>();
        return Child(camera.transform, "Panel");
    }

    /// <summary>The main menu: UIRoot/Camera/Panel holds MainSceneScript and the modules.</summary>
    static void MainScene()
    {
        GameObject panel = CameraPanel();
        MainSceneScript main = panel.AddComponent<MainSceneScript>();

        GameObject top = Child(panel.transform, "Top");
        Button(top.transform, "SettingButton", () => main.OpenModule(Module.Setting, null));
        top.AddComponent<GoldInfosScript>().goldLabel = Label(top.transform, "Gold", "");
        top.AddComponent<DiamondInfosScript>().diamondLabel = Label(top.transform, "Diamond", "");
        top.AddComponent<LiveInfos>().liveLabel = Label(top.transform, "Live", "");

        SettingModuleScript setting = Child(panel.transform, "SettingModule").AddComponent<SettingModuleScript>();
        setting.topObj = top;
        setting.audioSource = setting.gameObject.AddComponent<AudioSource>();
        Label(setting.transform, "Title", "Settings");
        main.modules[(int)Module.Setting] = setting;
        Shop(panel.transform, main);
        MainSceneTitleParts(main, top);
        FriendsMainScene(main);
        MainSceneNetwork(main, top);
        MapEntry(panel.transform);
    }
}
