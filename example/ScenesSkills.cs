// The level's skills, pickups and effects: the pools "BombExp", "BonusPool" and "GoldPool",
// ExplosionMgr with its effect prefabs, SkillBonusMgr with the pickup prefab, and BirdAjuster
// beside the chain. LevelScene adds them to each stage.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A pooled effect: a particle system that plays for duration seconds.</summary>
    static ParticleSystem Par(Transform parent, string name, float duration = 1f)
    {
        // The effect never loops. Its length defaults to one second unless the caller passes
        // another duration.
        ParticleSystem par = Child(parent, name).AddComponent<ParticleSystem>();
        par.loop = false;
        par.duration = duration;
        return par;
    }

    /// <summary>The prefabs of the effects and pickups, children of one asset.</summary>
    static Object SkillPrefabs()
    {
        // Every effect is a direct child of this root, so SkillsPart can find each one by its name
        // alone.
        Transform root = new GameObject("SkillPrefabs").transform;
        foreach (string name in new[] { "bombPar", "colorErasePar", "roarPar", "electricPar", "colorChangePar", "pathPar",
            "birdPar", "nicePar", "crystalPar", "iceBreakPar", "spawnPar" })
            Par(root, name);
        // The comboPar0–5 and pingJiaPar0–4 counts match the arrays filled at 552 and 554.
        for (int i = 0; i < 6; i++) Par(root, "comboPar" + i);
        for (int i = 0; i < 5; i++) Par(root, "pingJiaPar" + i);

        // A few effects are longer: 3 seconds here, 2 for goldCoinDisp and 5 for flashOfLight.
        // Each gets its own script pointing at its particles.
        ParticleSystem show = Par(root, "showGoldCoin", 3f);
        show.gameObject.AddComponent<ShowGoldCoinEffect>().GoldCoinPar = show;
        ParticleSystem disp = Par(root, "goldCoinDisp", 2f);
        disp.gameObject.AddComponent<GoldCoinDispEffect>().dispPar = disp;
        ParticleSystem flash = Par(root, "flashOfLight", 5f);
        FlashOfLightDespawned f = flash.gameObject.AddComponent<FlashOfLightDespawned>();
        f.flashPar = f;
        ParticleSystem time = Par(root, "timeAddPar");
        time.gameObject.AddComponent<TimeAddBonus>().par = time;
        ParticleSystem vfx = Par(root, "timeVFXPar");
        vfx.gameObject.AddComponent<TimeAddVFX>().par = vfx;
        Par(root, "counterMissile").gameObject.AddComponent<CounterMissile>();

        GameObject fly = Child(root, "flyPrefab");
        FlyMonster flyMonster = fly.AddComponent<FlyMonster>();
        flyMonster.myAnim = Animator(fly, "0", "1", "2", "3", "4", "5");
        flyMonster.myPars = new ParticleSystem[3];
        for (int i = 0; i < 3; i++) flyMonster.myPars[i] = Par(fly.transform, "par" + i);

        GameObject bonus = Child(root, "skillBonus");
        // The animator gets one clip per Skill enum name, so the clip list follows the enum.
        bonus.AddComponent<SkillBonus>().bonusSpr = Animator(bonus, System.Enum.GetNames(typeof(Skill)));

        Child(root, "gold").AddComponent<MakeGold>();
        return root.gameObject;
    }

    /// <summary>The skills' part of a stage; the chain's object is at MonsterListMgr.</summary>
    static void SkillsPart()
    {
        // The prefab must be registered before the load just below. The par helper finds a direct
        // child by name, so a name missing from SkillPrefabs makes Find return null and
        // GetComponent throw.
        Engine.RegisterPrefab("Prefabs/Skills", SkillPrefabs);
        Transform prefabs = ((GameObject)Resources.Load("Prefabs/Skills")).transform;
        System.Func<string, ParticleSystem> par = n => prefabs.Find(n).GetComponent<ParticleSystem>();

        foreach (string pool in new[] { "BombExp", "BonusPool", "GoldPool" })
            Pool(pool);

        // MonsterListMgr must already exist in the scene, because GameObject.Find returns null
        // when nothing has that name.
        GameObject.Find("MonsterListMgr").AddComponent<BirdAjuster>();
        Child(null, "SkillBonusMgr").AddComponent<SkillBonusMgr>().skillBonusPrefab =
            prefabs.Find("skillBonus").GetComponent<SkillBonus>();

        GameObject exp = Child(null, "ExplosionMgr");
        ExplosionMgr mgr = exp.AddComponent<ExplosionMgr>();
        mgr.bombPar = par("bombPar");
        mgr.colorErasePar = par("colorErasePar");
        mgr.roarPar = par("roarPar");
        mgr.showGoldCoin = par("showGoldCoin");
        mgr.goldCoinDisp = par("goldCoinDisp");
        mgr.electricPar = par("electricPar");
        mgr.colorChangePar = par("colorChangePar");
        mgr.pathPar = par("pathPar");
        mgr.timeAddPar = par("timeAddPar");
        mgr.counterMissile = prefabs.Find("counterMissile").GetComponent<CounterMissile>();
        mgr.birdPar = par("birdPar");
        mgr.comboPar = new ParticleSystem[6];
        for (int i = 0; i < 6; i++) mgr.comboPar[i] = par("comboPar" + i);
        mgr.pingJiaPar = new ParticleSystem[5];
        for (int i = 0; i < 5; i++) mgr.pingJiaPar[i] = par("pingJiaPar" + i);
        mgr.nicePar = par("nicePar");
        mgr.crystalPar = par("crystalPar");
        mgr.timeVFXPar = par("timeVFXPar");
        mgr.iceBreakPar = par("iceBreakPar");
        mgr.flyPrefab = prefabs.Find("flyPrefab").GetComponent<FlyMonster>();
        mgr.flashOfLight = prefabs.Find("flashOfLight").GetComponent<FlashOfLightDespawned>();
        // icePar and fireBombPar are made under ExplosionMgr itself, not taken from the shared
        // prefabs.
        mgr.icePar = Par(exp.transform, "icePar");
        mgr.fireBombPar = Par(exp.transform, "fireBombPar");

        ReallySimpleParticleSpawner spawner = Child(exp.transform, "ShootSpawner").AddComponent<ReallySimpleParticleSpawner>();
        // The spawner copies ShootPoint's world position once, when the scene is built.
        spawner.transform.position = GameObject.Find("ShootPoint").transform.position;
        spawner.poolName = "BombExp";
        // The spawner uses spawnPar as its template and draws from the BombExp pool created above.
        spawner.prefab = par("spawnPar");
    }
}
