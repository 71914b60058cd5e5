// The level scenes: one for each stage of the catalogue, named by its number as LevelMgr.LevelToLoad
// gives it ("-2" is the tutorial level), with the objects the level's scripts look up.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Registers the Monster prefab, the tutorial scene "-2", and one scene for each stage with
    /// chapterId 0 or more, named by its stageId. All of them use LevelScene, and the builder tells
    /// them apart by the loaded scene's name.
    /// </summary>
    static void RegisterLevels()
    {
        Engine.RegisterPrefab("Prefabs/Monster", MonsterPrefab);
        Engine.RegisterScene("-2", LevelScene);
        foreach (Dictionary<string, object> stage in Stages())
        {
            if (System.Convert.ToInt32(stage["chapterId"]) >= 0)
                Engine.RegisterScene(stage["stageId"].ToString(), LevelScene);
        }
    }

    /// <summary>The stages' records in the catalogue.</summary>
    static List<object> Stages()
    {
        // Parses the catalogue text asset again on every call. The text must hold a top-level
        // object with a "stages" array whose elements MiniJSON returns as dictionaries.
        return (List<object>)((Dictionary<string, object>)MiniJSON.Json.Deserialize(
            ((TextAsset)Resources.Load("catalogue")).text))["stages"];
    }

    /// <summary>One ball, as the pools copy it.</summary>
    static Object MonsterPrefab()
    {
        // The ball's sprite is on the ball itself. Its BirdPar child carries the main particle
        // system, and that child's own "Child" object carries the second one.
        GameObject go = new GameObject("Monster");
        Monster monster = go.AddComponent<Monster>();
        monster.mySpr = go.AddComponent<tk2dSprite>();
        monster.birdPar = Child(go.transform, "BirdPar").AddComponent<BirdPar>();
        monster.birdPar.mainPar = monster.birdPar.gameObject.AddComponent<ParticleSystem>();
        monster.birdPar.childPar = Child(monster.birdPar.transform, "Child").AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>
    /// Sets the local position with z at 0 and returns the same object, so creation and placement
    /// can be chained in one expression.
    /// </summary>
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
        // The Monster prefab is loaded first so that MonsterListMgr can be given it below.
        Monster monster = ((GameObject)Resources.Load("Prefabs/Monster")).GetComponent<Monster>();

        // The game world's root, "Scene", carries the game camera, which is separate from the HUD
        // camera built further down.
        GameObject scene = Child(null, "Scene");
        Camera gameCamera = scene.AddComponent<Camera>();
        scene.AddComponent<BackgroundHeightAdaption>();
        Background(Child(scene.transform, "backGround").transform);
        LevelConfig config = Child(null, "LevelConfig").AddComponent<LevelConfig>();
        // Two paths, path1 and path2, each get a pathName equal to the object's name. The path
        // particle follows path1 with an 8-second lifetime.
        config.paths = new iTweenPath[2];
        for (int i = 0; i < 2; i++)
        {
            config.paths[i] = Child(scene.transform, "path" + (i + 1)).AddComponent<iTweenPath>();
            config.paths[i].pathName = "path" + (i + 1);
        }
        PathParticle pathParticle = Child(scene.transform, "PathParticle").AddComponent<PathParticle>();
        pathParticle.Par = pathParticle.gameObject.AddComponent<ParticleSystem>();
        pathParticle.ParPath = config.paths[0];
        pathParticle.LifeTime = 8f;
        Child(null, "VictoryController").AddComponent<VictoryController>();
        Child(null, "FingerGestures").AddComponent<FingerGestures>();
        Child(null, "MonsterPool").AddComponent<SpawnPool>();
        Child(null, "MonsterCreator").AddComponent<MonsterCreator>();
        Child(null, "MonsterListMgr").AddComponent<MonsterListMgr>().monsterPrefab = monster;
        Child(null, "GameStateController").AddComponent<GameStateController>();

        // The shooter stands at (0, -250), and the finger up and down detectors sit on the same
        // object.
        GameObject shootObj = Place(Child(null, "ShootPoint"), 0, -250);
        ShootPoint shoot = shootObj.AddComponent<ShootPoint>();
        shootObj.AddComponent<FingerUpDetector>();
        shootObj.AddComponent<FingerDownDetector>();
        shoot.nowSpr = Child(shootObj.transform, "now").AddComponent<tk2dSprite>();
        // The next ball's sprite sits 50 units below the current ball.
        shoot.nextSpr = Place(Child(shootObj.transform, "next"), 0, -50).AddComponent<tk2dSprite>();
        shoot.colorPar = Child(shootObj.transform, "ColorPar").AddComponent<ColorChangeBall>();
        // Adds one particle system per ball kind, named Par1 through ParN, and each turns with its
        // parent.
        shoot.colorPar.pars = new ParticleSystem[UtilAlgorithm.KINDCOUNT];
        for (int i = 0; i < UtilAlgorithm.KINDCOUNT; i++)
        {
            shoot.colorPar.pars[i] = Child(shoot.colorPar.transform, "Par" + (i + 1)).AddComponent<ParticleSystem>();
            shoot.colorPar.pars[i].gameObject.AddComponent<ParRotController>().RotWithParent = true;
        }
        // The hand is a root object; HandMover is added to it further down, when the HUD takes it
        // as inGameHand.
        GameObject hand = Child(null, "inGameHand");
        Child(hand.transform, "hand").AddComponent<tk2dSprite>();

        GameObject root = Child(null, "UIRoot");
        GameObject uiCamObj = Child(root.transform, "Camera");
        Camera uiCamera = uiCamObj.AddComponent<Camera>();
        // With an orthographic size of 1 and the panel scaled by 1/320, 320 HUD units span half
        // the screen's height. The HUD is therefore about 640 units tall; for example, y 280 is
        // 0.875 units above the centre. Depth 1 orders this camera after cameras of lower depth.
        uiCamera.orthographicSize = 1f;
        uiCamera.depth = 1;
        Transform panel = Child(uiCamObj.transform, "Panel").transform;
        panel.localScale = Vector3.one * (1f / 320f);

        InGameUI ui = Child(panel, "InGameUI").AddComponent<InGameUI>();
        ui.uiCamera = uiCamera;
        ui.gameCamera = gameCamera;
        ui.inGameHand = hand.AddComponent<HandMover>();
        // ScoreMgr is a root object, while its floating score label sits under the HUD panel.
        ScoreMgr score = Child(null, "ScoreMgr").AddComponent<ScoreMgr>();
        score.scoreLabel = Label(panel, "FloatScore", "");

        Transform top = Child(panel, "Top").transform;
        ui.myScoreText = Label(top, "Score", "0");
        ui.timeText = Label(top, "Time", "");
        ui.timeText.gameObject.AddComponent<InGameTimer>();
        ClockScript clock = Child(top, "Clock").AddComponent<ClockScript>();
        clock.minutesSprite = Sprite(clock.transform, "Minutes");
        clock.seconds1Sprite = Sprite(clock.transform, "Seconds1");
        clock.seconds2Sprite = Sprite(clock.transform, "Seconds2");
        ui.clock = clock;
        ui.comboText = Label(top, "Combo", "");
        Button(top, "MenuButton", ui.OnMenuButton);
        ui.missionShowers = new MissionShower[2];
        for (int i = 0; i < 2; i++)
        {
            // The two mission showers stand at x -300, one at y 280 and the other at y 240.
            MissionShower m = Place(Child(top, "Mission" + i), -300, 280 - 40 * i).AddComponent<MissionShower>();
            m.mySpr = Sprite(m.transform, "Icon");
            m.myText = Label(m.transform, "Text", "");
            ui.missionShowers[i] = m;
        }

        // The skill shower sits at (-400, -260). Each of its three stars has a StarPlayer that
        // drives the star's own TweenScale.
        SkillShower skill = Place(Child(panel, "SkillShower"), -400, -260).AddComponent<SkillShower>();
        skill.stars = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            skill.stars[i] = Sprite(skill.transform, "Star" + i);
            skill.stars[i].gameObject.AddComponent<StarPlayer>().myScale = skill.stars[i].gameObject.AddComponent<TweenScale>();
        }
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

        // skillIds, skillButton and skillNumTexts share the same index. Skills 1, 2 and 9 get
        // buttons at x 300, 360 and 420, at y -260, and each button has a Num label.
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

        // The game-over banner's marks are left at -600, right at 600 and up at 400.
        GameOverReminder reminder = Child(panel, "GameOverReminder").AddComponent<GameOverReminder>();
        reminder.obj = Child(reminder.transform, "obj");
        reminder.leftPos = Place(Child(reminder.transform, "left"), -600, 0).transform;
        reminder.rightPos = Place(Child(reminder.transform, "right"), 600, 0).transform;
        reminder.upPos = Place(Child(reminder.transform, "up"), 0, 400).transform;
        reminder.winLoseSpr = Sprite(reminder.transform, "WinLose");
        reminder.timeBonusSpr = Sprite(reminder.transform, "TimeBonus");

        // The win screen holds three stars, the detail panel, the inactive level-up panel, a quit
        // button and the comparison with a friend.
        GameObject win = Child(panel, "Win");
        ui.winPanel = win;
        ui.winStars = new UISprite[3];
        for (int i = 0; i < 3; i++) ui.winStars[i] = Sprite(win.transform, "Star" + i);
        DetailPanel detail = Child(win.transform, "Detail").AddComponent<DetailPanel>();
        detail.scoreText = Label(detail.transform, "Score", "");
        detail.goldText = Label(detail.transform, "Gold", "");
        detail.expText = Label(detail.transform, "Exp", "");
        ui.detailPanel = detail;
        LevelUpPanel levelUp = Child(win.transform, "LevelUp").AddComponent<LevelUpPanel>();
        levelUp.rewardText1 = Label(levelUp.transform, "Reward1", "");
        levelUp.rewardText2 = Label(levelUp.transform, "Reward2", "");
        levelUp.rewardSpr1 = Sprite(levelUp.transform, "RewardSpr1");
        levelUp.rewardSpr2 = Sprite(levelUp.transform, "RewardSpr2");
        levelUp.addScoreText = Label(levelUp.transform, "AddScore", "");
        levelUp.lnc = Child(levelUp.transform, "Level").AddComponent<LevelNumberController>();
        levelUp.lnc.numberText = Label(levelUp.lnc.transform, "Number", "");
        levelUp.gameObject.SetActive(false);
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
        // The lost screen's mission showers are not placed, so they stay at local (0, 0). Each
        // one's "State" sprite fills xSprs at the same index.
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
        // These three run last, once the HUD panel and the shooter exist, because they take them
        // as arguments.
        SkillsPart();
        BossParts(panel);
        TutorialsPart(panel, shootObj.transform);
    }

    /// <summary>The sky: clouds drifting, the sun turning as it crosses.</summary>
    static void Background(Transform bg)
    {
        // The sky gets four clouds and a sun, each with its own speed, and a render queue of 1000.
        BackgroundMoveControl move = bg.gameObject.AddComponent<BackgroundMoveControl>();
        bg.gameObject.AddComponent<Renderer>();
        bg.gameObject.AddComponent<ChangeRenderQue>().renderQueue = 1000;
        move.cloud1 = Place(Child(bg, "cloud1"), 100, 250);
        move.cloud2 = Place(Child(bg, "cloud2"), -200, 200);
        move.cloud3 = Place(Child(bg, "cloud3"), 300, 150);
        move.cloud4 = Place(Child(bg, "cloud4"), -300, 100);
        move.sun = Place(Child(bg, "sun"), -400, 280);
        // The sun's Rotator turns the sun's own transform.
        Rotator rotator = move.sun.AddComponent<Rotator>();
        rotator.t = move.sun.transform;
        move.cloud1Speed = 20;
        move.cloud2Speed = 15;
        move.cloud3Speed = 10;
        move.cloud4Speed = 25;
        move.sunSpeed = 5;
    }

    /// <summary>
    /// An end-of-level player card with name, score and rank labels and a UITexture for the head.
    /// </summary>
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
