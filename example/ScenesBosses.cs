// The towers, walls and bosses of the level scenes: the boss prefabs BossMgr loads, and in each
// level scene the pools they spawn from, the boss warning, the debug panel, and the towers and
// walls the stage's record in the catalogue places ("towers": [name, x, y], "walls": [x, y, angle]).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Registers four prefab builders by resource path. Each builder makes a new, fully wired
    /// object when it is called: a NormalBoss for "Prefabs/InGameBoss", a BullBoss, a TweenBoss,
    /// and a Bonus with a single "coin" clip.
    /// </summary>
    static void RegisterBosses()
    {
        Engine.RegisterPrefab("Prefabs/InGameBoss", () => Boss<NormalBoss>("InGameBoss").gameObject);
        Engine.RegisterPrefab("Prefabs/BullBoss", BullBossPrefab);
        Engine.RegisterPrefab("Prefabs/TweenBoss", TweenBossPrefab);
        Engine.RegisterPrefab("Prefabs/Bonus", () =>
        {
            GameObject go = new GameObject("Bonus");
            go.AddComponent<Bonus>().bonusSpr = Animator(go, "coin");
            return go;
        });
    }

    /// <summary>
    /// Adds a sprite and an animator with one clip per name, in the order given. Each clip runs at
    /// 10 fps over three frames named by suffix; for example "idle" gives idle0, idle1 and idle2.
    /// Only "fire" and "dead" play once, and every other name loops. With no names the clip array
    /// is empty.
    /// </summary>
    static tk2dSpriteAnimator Animator(GameObject go, params string[] clips)
    {
        go.AddComponent<tk2dSprite>();
        tk2dSpriteAnimator anim = go.AddComponent<tk2dSpriteAnimator>();
        anim.clips = new tk2dSpriteAnimationClip[clips.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            anim.clips[i] = new tk2dSpriteAnimationClip
            {
                name = clips[i], fps = 10f, frames = new[] { clips[i] + "0", clips[i] + "1", clips[i] + "2" },
                wrapMode = clips[i] == "fire" || clips[i] == "dead" ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop
            };
        }
        return anim;
    }

    /// <summary>A boss: its sprite and clips, the health bar above it, the stun stars, the ball it fires.</summary>
    static T Boss<T>(string name) where T : InGameBoss
    {
        GameObject go = new GameObject(name);
        T boss = go.AddComponent<T>();
        // The clips are idle, fire and dead, at indices 0, 1 and 2.
        boss.bossAnim = Animator(go, "idle", "fire", "dead");
        // The health bar sits 70 local units above the boss's origin, and the stun stars sit 60
        // above it.
        boss.healthSpr = Place(Child(go.transform, "Health"), 0, 70).AddComponent<tk2dClippedSprite>();
        boss.yunObj = Place(Child(go.transform, "Yun"), 0, 60);
        // The stars' looping "yun" clip starts playing here, as soon as the boss is built.
        Animator(boss.yunObj, "yun").Play();
        // The cast and the GetComponent call expect the "Prefabs/Monster" load to give the
        // GameObject that MonsterPrefab builds, carrying its Monster.
        boss.monsterPrefab = ((GameObject)Resources.Load("Prefabs/Monster")).GetComponent<Monster>();
        // The cast picks any boss type that is or derives from NormalBoss. For those, the
        // ChangeBullet is a separate root object, not a child of the boss, and its ParticleSystem
        // becomes myPar.
        NormalBoss normal = boss as NormalBoss;
        if (normal != null)
        {
            GameObject bullet = new GameObject("ChangeBullet");
            normal.bulletPrefab = bullet.AddComponent<ChangeBullet>();
            normal.bulletPrefab.myPar = bullet.AddComponent<ParticleSystem>();
        }
        return boss;
    }

    static Object BullBossPrefab()
    {
        // The BullBullet is built after Boss<BullBoss> returns and is stored in the BullBoss's own
        // bulletPrefab, as another separate root object.
        BullBoss boss = Boss<BullBoss>("BullBoss");
        GameObject bullet = new GameObject("BullBullet");
        boss.bulletPrefab = bullet.AddComponent<BullBullet>();
        boss.bulletPrefab.myPar = bullet.AddComponent<ParticleSystem>();
        return boss.gameObject;
    }

    static Object TweenBossPrefab()
    {
        TweenBoss boss = Boss<TweenBoss>("TweenBoss");
        // WuDi is a child of the boss with a looping "wudi" clip, which is not started here.
        boss.wudiAnim = Animator(Child(boss.transform, "WuDi"), "wudi");
        return boss.gameObject;
    }

    /// <summary>
    /// Creates a root SpawnPool only when no active object has that name yet, so calling BossParts
    /// again does not add a second pool.
    /// </summary>
    static void Pool(string name)
    {
        if (GameObject.Find(name) == null)
            Child(null, name).AddComponent<SpawnPool>();
    }

    /// <summary>What every level scene holds for towers, walls and bosses (LevelScene calls it).</summary>
    static void BossParts(Transform panel)
    {
        Pool("BombExp");
        Pool("BulletPool");
        Pool("BonusPool");
        // The boss warning sits under the HUD panel, with a Back child that holds the "BOSS"
        // label.
        BossReminder reminder = Child(panel, "BossReminder").AddComponent<BossReminder>();
        reminder.backObj = Child(reminder.transform, "Back");
        Label(reminder.backObj.transform, "Text", "BOSS");
        // LevelDebuger is added on every call, but DebugInstance is added only when the scene has
        // none.
        Child(null, "LevelDebuger").AddComponent<LevelDebuger>();
        if (Object.FindSceneObjectsOfType(typeof(DebugInstance)).Length == 0)
            Child(null, "DebugInstance").AddComponent<DebugInstance>();

        // The loop picks the last record whose chapterId is above 0 and whose stageId text equals
        // the loaded scene's name, for example "12". Scenes whose records have chapterId 0 get no
        // towers or walls.
        Dictionary<string, object> stage = null;
        foreach (Dictionary<string, object> d in Stages())
        {
            if (System.Convert.ToInt32(d["chapterId"]) > 0 && d["stageId"].ToString() == Application.loadedLevelName)
                stage = d;
        }
        if (stage == null)
            return;
        object boss;
        // Only a stage whose boss is "BullBoss" gets startTrans at (-420, 220) and endTrans at
        // (-420, -220): the same x, 440 apart vertically.
        if (stage.TryGetValue("boss", out boss) && (string)boss == "BullBoss")
        {
            Place(Child(null, "startTrans"), -420, 220);
            Place(Child(null, "endTrans"), -420, -220);
        }
        object list;
        if (stage.TryGetValue("towers", out list))
        {
            // Each tower entry is [name, x, y]. Convert.ToSingle accepts whichever numeric type
            // the JSON parser produced.
            foreach (List<object> t in (List<object>)list)
                Tower((string)t[0], System.Convert.ToSingle(t[1]), System.Convert.ToSingle(t[2]));
        }
        if (stage.TryGetValue("walls", out list))
        {
            // Each wall entry is [x, y, angle], and the angle is a rotation in degrees about z.
            foreach (List<object> w in (List<object>)list)
            {
                GameObject wall = Place(Child(null, "BumpWall"), System.Convert.ToSingle(w[0]), System.Convert.ToSingle(w[1]));
                wall.transform.rotation = Quaternion.Euler(0, 0, System.Convert.ToSingle(w[2]));
                wall.AddComponent<tk2dSprite>().SetSprite("wall");
                wall.AddComponent<BumpWall>();
            }
        }
    }

    /// <summary>
    /// Builds one tower at the root, named and placed as given. "BadTower" and "BonusTower" get
    /// their own scripts, and any other name becomes a SlowTower with a still sprite.
    /// </summary>
    static void Tower(string name, float x, float y)
    {
        GameObject go = Place(Child(null, name), x, y);
        if (name == "BadTower")
        {
            BadTower bad = go.AddComponent<BadTower>();
            bad.monsterPrefab = ((GameObject)Resources.Load("Prefabs/Monster")).GetComponent<Monster>();
            bad.myAnim = Animator(go, "tower");
            // The BadTower's hp bar sits 60 units above it.
            bad.mySlider = Place(Child(go.transform, "Hp"), 0, 60).AddComponent<tk2dClippedSprite>();
        }
        else if (name == "BonusTower")
        {
            BonusTower tower = go.AddComponent<BonusTower>();
            tower.BonusTowerAnim = Animator(go, "bonusTower");
            GameObject bonus = (GameObject)Resources.Load("Prefabs/Bonus");
            tower.bonusPrefab = bonus.GetComponent<Bonus>();
        }
        else
        {
            go.AddComponent<SlowTower>();
            go.AddComponent<tk2dSprite>().SetSprite("slowTower");
        }
    }
}
