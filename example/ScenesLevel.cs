// The level scenes: one for each stage of the catalogue, named by its number as LevelMgr.LevelToLoad
// gives it ("-2" is the tutorial level), with the objects the level's scripts look up.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterLevels()
    {
        Engine.RegisterPrefab("Prefabs/Monster", MonsterPrefab);
        Engine.RegisterScene("-2", LevelScene);
        foreach (object o in (List<object>)((Dictionary<string, object>)MiniJSON.Json.Deserialize(
            ((TextAsset)Resources.Load("catalogue")).text))["stages"])
        {
            Dictionary<string, object> stage = (Dictionary<string, object>)o;
            if (System.Convert.ToInt32(stage["chapterId"]) > 0)
                Engine.RegisterScene(stage["stageId"].ToString(), LevelScene);
        }
    }

    /// <summary>One ball, as the pools copy it.</summary>
    static Object MonsterPrefab()
    {
        GameObject go = new GameObject("Monster");
        go.AddComponent<Monster>().mySpr = go.AddComponent<tk2dSprite>();
        return go;
    }

    static GameObject Place(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A level: the game world ("Scene" with its camera, the pools, the chain, the shooter) and the
    /// HUD ("UIRoot/Camera/Panel" with InGameUI, the banners and the win and lost screens).
    /// </summary>
    static void LevelScene()
    {
        Monster monster = ((GameObject)Resources.Load("Prefabs/Monster")).GetComponent<Monster>();

        GameObject scene = Child(null, "Scene");
        Camera gameCamera = scene.AddComponent<Camera>();
        scene.AddComponent<BackgroundHeightAdaption>();
        Child(scene.transform, "backGround");
        Child(null, "FingerGestures").AddComponent<FingerGestures>();
        Child(null, "MonsterPool").AddComponent<SpawnPool>();
        Child(null, "LevelConfig").AddComponent<LevelConfig>();
        Child(null, "MonsterCreator").AddComponent<MonsterCreator>();
        Child(null, "MonsterListMgr").AddComponent<MonsterListMgr>().monsterPrefab = monster;
        Child(null, "GameStateController").AddComponent<GameStateController>();

        GameObject shootObj = Place(Child(null, "ShootPoint"), 0, -250);
        ShootPoint shoot = shootObj.AddComponent<ShootPoint>();
        shootObj.AddComponent<FingerUpDetector>();
        shootObj.AddComponent<FingerDownDetector>();
        shoot.monsterPrefab = monster;
        shoot.nowSpr = Child(shootObj.transform, "now").AddComponent<tk2dSprite>();
        shoot.nextSpr = Place(Child(shootObj.transform, "next"), 0, -50).AddComponent<tk2dSprite>();
        GameObject hand = Child(null, "inGameHand");
        Child(hand.transform, "hand").AddComponent<tk2dSprite>();

        GameObject root = Child(null, "UIRoot");
        GameObject uiCamObj = Child(root.transform, "Camera");
        Camera uiCamera = uiCamObj.AddComponent<Camera>();
        uiCamera.orthographicSize = 1f;
        uiCamera.depth = 1;
        Transform panel = Child(uiCamObj.transform, "Panel").transform;
        panel.localScale = Vector3.one * (1f / 320f);

        InGameUI ui = Child(panel, "InGameUI").AddComponent<InGameUI>();
        ui.uiCamera = uiCamera;
        ui.gameCamera = gameCamera;
        ui.inGameHand = hand.AddComponent<HandMover>();
        ScoreMgr score = Child(null, "ScoreMgr").AddComponent<ScoreMgr>();
        score.scoreLabel = Label(panel, "FloatScore", "");

        Transform top = Child(panel, "Top").transform;
        ui.myScoreText = Label(top, "Score", "0");
        ui.timeText = Label(top, "Time", "");
        ui.comboText = Label(top, "Combo", "");
        Button(top, "MenuButton", ui.OnMenuButton);
        ui.missionShowers = new MissionShower[2];
        for (int i = 0; i < 2; i++)
        {
            MissionShower m = Place(Child(top, "Mission" + i), -300, 280 - 40 * i).AddComponent<MissionShower>();
            m.mySpr = Sprite(m.transform, "Icon");
            m.myText = Label(m.transform, "Text", "");
            ui.missionShowers[i] = m;
        }

        SkillShower skill = Place(Child(panel, "SkillShower"), -400, -260).AddComponent<SkillShower>();
        skill.stars = new UISprite[3];
        for (int i = 0; i < 3; i++) skill.stars[i] = Sprite(skill.transform, "Star" + i);
        skill.progSpr = Sprite(skill.transform, "Prog");
        skill.progAlpha = skill.progSpr.gameObject.AddComponent<TweenAlpha>();
        skill.lightObj = Child(skill.transform, "Light");
        skill.skillSpr = Sprite(skill.transform, "Skill");
        skill.hand = Child(skill.transform, "hand");
        Button(skill.transform, "Button", ui.OnSkillShower);
        ui.skillShower = skill;

        BallShower balls = Child(panel, "BallShower").AddComponent<BallShower>();
        balls.balls = new UISprite[5];
        for (int i = 0; i < 5; i++) balls.balls[i] = Sprite(balls.transform, "Ball" + i);
        balls.ring = Sprite(balls.transform, "Ring");
        balls.hand = Child(balls.transform, "hand");
        ui.ballShower = balls;

        ui.skillIds = new[] { 1, 2, 9 };
        ui.skillButton = new SkillButtonController[3];
        ui.skillNumTexts = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject b = Place(Child(panel, "SkillButton" + i), 300 + 60 * i, -260);
            ui.skillButton[i] = b.AddComponent<SkillButtonController>();
            ui.skillNumTexts[i] = Label(b.transform, "Num", "");
        }
        ui.paySkillHand = Child(panel, "PaySkillHand");
        ui.skillButtonReminder = Child(panel, "SkillButtonReminder");

        GameObject menu = Child(panel, "Menu");
        Button(menu.transform, "ContinueButton", ui.OnContinueButton);
        Button(menu.transform, "QuitButton", ui.OnQuitButton);
        ui.menuPanel = menu;

        GameOverReminder reminder = Child(panel, "GameOverReminder").AddComponent<GameOverReminder>();
        reminder.obj = Child(reminder.transform, "obj");
        reminder.leftPos = Place(Child(reminder.transform, "left"), -600, 0).transform;
        reminder.rightPos = Place(Child(reminder.transform, "right"), 600, 0).transform;
        reminder.upPos = Place(Child(reminder.transform, "up"), 0, 400).transform;
        reminder.winLoseSpr = Sprite(reminder.transform, "WinLose");
        reminder.timeBonusSpr = Sprite(reminder.transform, "TimeBonus");

        GameObject win = Child(panel, "Win");
        ui.winPanel = win;
        ui.winStars = new UISprite[3];
        for (int i = 0; i < 3; i++) ui.winStars[i] = Sprite(win.transform, "Star" + i);
        DetailPanel detail = Child(win.transform, "Detail").AddComponent<DetailPanel>();
        detail.scoreText = Label(detail.transform, "Score", "");
        detail.goldText = Label(detail.transform, "Gold", "");
        detail.expText = Label(detail.transform, "Exp", "");
        ui.detailPanel = detail;
        Button(win.transform, "QuitButton", ui.OnQuitButton);
        OverFriendPanel friend = Child(win.transform, "OverFriend").AddComponent<OverFriendPanel>();
        friend.rankText = Sprite(friend.transform, "Rank");
        friend.ownPlayer = OverPlayer(friend.transform, "Own");
        friend.otherPlayer = OverPlayer(friend.transform, "Other");
        Button(friend.transform, "MenuButton", friend.OnMenuButton);
        ui.overFriendPanel = friend;

        GameObject lost = Child(panel, "Lost");
        ui.lostPanel = lost;
        LostShower lostShower = lost.AddComponent<LostShower>();
        lostShower.scoreLabel = Label(lost.transform, "Score", "");
        lostShower.xSprs = new UISprite[2];
        lostShower.myShowers = new MissionShower[2];
        for (int i = 0; i < 2; i++)
        {
            MissionShower m = Child(lost.transform, "Mission" + i).AddComponent<MissionShower>();
            m.mySpr = Sprite(m.transform, "Icon");
            m.myText = Label(m.transform, "Text", "");
            lostShower.myShowers[i] = m;
            lostShower.xSprs[i] = Sprite(m.transform, "State");
        }
        lostShower.tipTextSpr = Sprite(lost.transform, "Tip");
        ui.lostShower = lostShower;
        Button(lost.transform, "QuitButton", ui.OnQuitButton);
        SkillsPart();
        BossParts(panel);
        TutorialsPart(panel, shootObj.transform);
    }

    static OverPlayer OverPlayer(Transform parent, string name)
    {
        OverPlayer p = Child(parent, name).AddComponent<OverPlayer>();
        p.nameText = Label(p.transform, "Name", "");
        p.scoreText = Label(p.transform, "Score", "");
        p.rankText = Label(p.transform, "Rank", "");
        p.headImgTexture = Child(p.transform, "Head").AddComponent<UITexture>();
        return p;
    }
}
