// The map's scenes: the chapter screen (ChapterChooseScene) and the level map with its pre-level
// panel (LevelChooseScene), with the objects their scripts look up by name or path.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterMap()
    {
        Engine.RegisterScene("ChapterChooseScene", ChapterChooseScene);
        Engine.RegisterScene("LevelChooseScene", LevelChooseScene);
        Engine.RegisterPrefab("Map/LevelButton", LevelButtonPrefab);
        for (int chapter = 1; chapter <= 2; chapter++)
        {
            int c = chapter;
            Engine.RegisterPrefab("MapThumbnail/Chapter" + c + "Thumbnail-Atlas", () => ThumbnailAtlas(c));
        }
    }

    /// <summary>The main module's play button: into the chapter screen.</summary>
    static void MapEntry(Transform panel)
    {
        Named(Button(panel.Find("MainModuleFrame"), "PlayButton", () => Application.LoadLevel("ChapterChooseScene")), "开始");
    }

    /// <summary>UIRoot/Camera/Panel holds ChapterChoose with its chapter and back buttons.</summary>
    static void ChapterChooseScene()
    {
        GameObject panel = CameraPanel();
        ChapterChoose choose = panel.AddComponent<ChapterChoose>();
        Named(Button(panel.transform, "Chapter1", choose.Chapter1OnClick), "第一章");
        Named(Button(panel.transform, "BackButton", choose.BackButton), "返回");
        Spinner(panel.transform);
    }

    /// <summary>
    /// UIRoot/LevelChooseMap: the 2D Toolkit camera with the map (LevelChooseMap puts the level
    /// buttons here); UIRoot/Camera: the NGUI camera; ForegroundCamera/UIPanel: the map's own UI;
    /// BackgroundCamera/FighterPreparedPanel: the pre-level panel, parked off screen.
    /// </summary>
    static void LevelChooseScene()
    {
        GameObject root = Child(null, "UIRoot");
        GameObject mapObj = Child(root.transform, "LevelChooseMap");
        mapObj.AddComponent<Camera>();
        mapObj.AddComponent<CameraResizer>();
        UIMotionMover mover = mapObj.AddComponent<UIMotionMover>();
        mover.starSpr = Child(mapObj.transform, "Stars");
        mover.backGroundSpr = Child(mapObj.transform, "Background");
        LevelChooseMap map = mapObj.AddComponent<LevelChooseMap>();
        map.levelButtonPrefab = (GameObject)Resources.Load("Map/LevelButton");
        map.gestures = mapObj.AddComponent<FingerGestures>();
        ShieldButton shield = Child(mapObj.transform, "ShieldButton").AddComponent<ShieldButton>();
        shield.gameObject.AddComponent<BoxCollider>();

        GameObject nguiCamera = Child(root.transform, "Camera");
        nguiCamera.AddComponent<Camera>();
        Spinner(nguiCamera.transform);

        GameObject foreground = Child(root.transform, "ForegroundCamera");
        foreground.AddComponent<Camera>().depth = 1f;
        GameObject uiPanel = Child(foreground.transform, "UIPanel");
        LevelChooseScene scene = uiPanel.AddComponent<LevelChooseScene>();
        Named(Button(uiPanel.transform, "BackButton", scene.BackChapterChooseScene), "返回");
        Named(Button(uiPanel.transform, "MenuButton", scene.BackMenuScene), "主菜单");
        uiPanel.AddComponent<ChapterStar>().label = Label(uiPanel.transform, "Stars", "");
        GameObject dialogObj = Child(uiPanel.transform, "LevelChooseDialog");
        map.dialog = dialogObj.AddComponent<LevelChooseDialog>();
        map.dialog.label = Label(dialogObj.transform, "Message", "");
        Named(Button(dialogObj.transform, "OKButton", map.dialog.OK), "确定");
        dialogObj.SetActive(false);

        GameObject background = Child(root.transform, "BackgroundCamera");
        background.AddComponent<Camera>();
        GameObject panelObj = Child(background.transform, "FighterPreparedPanel");
        panelObj.transform.localPosition = new Vector3(0, 1000, 0);
        FighterPreparedPanel panel = map.preparedPanel = panelObj.AddComponent<FighterPreparedPanel>();
        panel.gestures = map.gestures;
        panel.shieldButton = shield;
        panel.background = Child(panelObj.transform, "Background");
        panel.background.AddComponent<UIWidget>();
        Child(panelObj.transform, "TaskBottom").AddComponent<UIWidget>();
        panel.levelLabel = Label(panelObj.transform, "Level", "");
        panel.map = Child(panelObj.transform, "Map").AddComponent<UISprite>();
        panel.task1 = Task(panelObj.transform, "Task1");
        panel.task2 = Task(panelObj.transform, "Task2");
        panel.task3 = Task(panelObj.transform, "Task3");
        map.playButton = Named(Button(panelObj.transform, "PlayButton", panel.Play), "开始").gameObject.AddComponent<ShieldPlayButton>();
        Named(Button(panelObj.transform, "CloseButton", panel.Close), "关闭");
    }

    /// <summary>A chapter's thumbnails: one sprite "chapter<chapter>-<stage>" per stage.</summary>
    static Object ThumbnailAtlas(int chapter)
    {
        UIAtlas atlas = new GameObject("Chapter" + chapter + "Thumbnail-Atlas").AddComponent<UIAtlas>();
        foreach (Stage stage in ResourcesMgr.Instance.GetChapterStages(chapter))
            atlas.spriteList.Add(new UISpriteData { name = "chapter" + chapter + "-" + stage.StageId, width = 256, height = 160 });
        return atlas.gameObject;
    }

    /// <summary>
    /// The net loading spinner, its balls in a row: it locks the menu or the map while a sign-in
    /// runs, and a reply that comes after a scene change closes it there.
    /// </summary>
    static void Spinner(Transform parent)
    {
        NetLoading loading = Child(parent, "NetLoading").AddComponent<NetLoading>();
        loading.array = new NetLoadingBall[6];
        for (int i = 0; i < loading.array.Length; i++)
        {
            loading.array[i] = Child(loading.transform, "Ball" + i).AddComponent<NetLoadingBall>();
            loading.array[i].transform.localPosition = new Vector3(-50 + 20 * i, 0, 0);
        }
        Label(loading.transform, "Tip", "Connecting...");
        Button(loading.transform, "CloseButton", loading.Close);
    }

    static UIButton Named(UIButton button, string text)
    {
        Label(button.transform, "Label", text);
        return button;
    }

    static GameObject Task(Transform parent, string name)
    {
        GameObject task = Child(parent, name);
        Label(task.transform, "Label", "");
        task.SetActive(false);
        return task;
    }

    /// <summary>
    /// A level button: its rating (Anim), star shower, number label, gold left (Gold/Label), state
    /// and type icons, all animators from the map's sprite collection; taps come through its UIButton.
    /// </summary>
    static Object LevelButtonPrefab()
    {
        GameObject obj = new GameObject("LevelButton");
        obj.AddComponent<UIButton>();
        LevelButton button = obj.AddComponent<LevelButton>();
        button.myAnim = Animator(obj.transform, "Anim", "1", "2", "3");
        button.myStar = Child(obj.transform, "Star").AddComponent<StarShower>();
        button.textMesh = Child(obj.transform, "Label").AddComponent<tk2dTextMesh>();
        GameObject gold = Child(obj.transform, "Gold");
        Child(gold.transform, "Label").AddComponent<tk2dTextMesh>();
        Animator(obj.transform, "StateAnim", "lan", "lv", "hong", "hui");
        Animator(obj.transform, "TypeAnim", "time", "gold", "boss", "feidie").gameObject.SetActive(false);
        return obj;
    }

    static tk2dSpriteAnimator Animator(Transform parent, string name, params string[] clips)
    {
        GameObject obj = Child(parent, name);
        obj.AddComponent<tk2dSprite>();
        tk2dSpriteAnimator animator = obj.AddComponent<tk2dSpriteAnimator>();
        animator.clips = new tk2dSpriteAnimationClip[clips.Length];
        for (int i = 0; i < clips.Length; i++)
            animator.clips[i] = new tk2dSpriteAnimationClip { name = clips[i], frames = new[] { clips[i] } };
        return animator;
    }
}
