/*
 * Keeps the scene's bosses in one list and keeps the static HasBoss flag in step with it. Each
 * Create method loads its prefab from Resources on first use, spawns it from the "BombExp" pool,
 * calls the boss's SetUp, adds it to myBosses and sets HasBoss to true. RemoveBoss takes a boss
 * out of the list and clears HasBoss once the list is empty, while DespawnBoss only hands its
 * transform back to the pool. Bomb and collision tests, tutorial hurt toggles and the fire switch
 * are passed on to every listed boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossMgr : SingletonDestroyable<BossMgr>
{
    /// <summary>
    /// Prefab references start null; the matching Create method fills each one once, and later
    /// spawns reuse it.
    /// </summary>
    GameObject bossPrefab;
    GameObject bullBossPrefab;
    GameObject tweenBossPrefab;

    /// <summary>
    /// Static, so it can be read without the instance. It becomes true on any Create call and is
    /// cleared by Awake, OnDestroy, or RemoveBoss emptying the list.
    /// </summary>
    public static bool HasBoss;

    /// <summary>
    /// DespawnBoss leaves this list unchanged; only RemoveBoss takes entries out.
    /// </summary>
    List<InGameBoss> myBosses = new List<InGameBoss>();

    /// <summary>
    /// Casts the shared base-class instance field to this type.
    /// </summary>
    public static BossMgr Instance
    {
        get
        {
            return (BossMgr)mInstance;
        }
        set
        {
            mInstance = value;
        }
    }

    void Awake()
    {
        HasBoss = false;
    }

    void OnDestroy()
    {
        HasBoss = false;
    }

    public void SetCanFire(bool can)
    {
        foreach(var x in myBosses)
        {
            x.SetCanFire(can);
        }
    }

    public void CreateBossAt(Vector3 pos,
        BOSSTYPE bossType,
        FIRETYPE fireType = FIRETYPE.NORMAL,
        float _cd = 5f,
        int _fireCount = 1,
        float scale = 1f,
        bool hideHealth = false,
        int _maxHealth = 3)
    {

        HasBoss = true;

        if (bossPrefab == null)
            bossPrefab = Resources.Load("Prefabs/InGameBoss") as GameObject;

        // The NormalBoss component of the spawned prefab is used, so bossType picks the movement
        // pattern and fireType picks the attack; the other arguments go straight to SetUp.
        NormalBoss boss = PoolManager.Pools["BombExp"].Spawn(bossPrefab.transform,
            pos,
            Quaternion.identity).GetComponent<NormalBoss>();
        boss.SetUp(bossType, fireType, _cd, _fireCount, scale, hideHealth, _maxHealth);

        
        myBosses.Add(boss);
    }

    public void CancelCanHurtByTutorial()
    {
        foreach(var x in myBosses)
        {
            x.CancelCanHurtInvoke();
        }
    }

    public void CanHurtByTutorial()
    {
        foreach(var x in myBosses)
        {
            x.CanHurt();
        }
    }

    /// <summary>
    /// Only the first listed boss is reported. With no boss the result is Vector3.zero, which looks
    /// the same as a boss standing at the origin.
    /// </summary>
    public Vector3 GetBossPosTutorial()
    {
        Vector3 pos = Vector3.zero;
        if (myBosses.Count > 0)
            pos = myBosses[0].transform.position;
        
        return pos;
    }

    public void CreateBullBoss(int health = 3)
    {
        HasBoss = true;
        if (bullBossPrefab == null)
            bullBossPrefab = Resources.Load("Prefabs/BullBoss") as GameObject;
        // Spawned with no position, because BullBoss.SetUp moves it to its start marker.
        BullBoss boss = PoolManager.Pools["BombExp"].Spawn(bullBossPrefab.transform).GetComponent<BullBoss>();
        boss.SetUp(1f, health);
        myBosses.Add(boss);
    }

    public void CreateTweenBoss()
    {
        HasBoss = true;
        if(tweenBossPrefab == null)
            tweenBossPrefab = Resources.Load("Prefabs/TweenBoss") as GameObject;

        // Static TweenBoss counters are reset before the new pair is spawned.
        TweenBoss.canHurtId = 0;
        TweenBoss.totalNum = 0;
        TweenBoss boss = PoolManager.
            Pools["BombExp"].Spawn(tweenBossPrefab.transform).GetComponent<TweenBoss>();
        
        TweenBoss boss1 = PoolManager.Pools["BombExp"].Spawn(tweenBossPrefab.transform).GetComponent<TweenBoss>();

        boss.SetUp(BOSSTYPE.MOVING, FIRETYPE.NORMAL, 5f, 1, 1f, false, 3);
        // The second boss of the pair fires ice, with a 30 second cooldown on level 10006 and 10
        // seconds on every other level.
        if(LevelMgr.Instance.GetCurLevel() == 10006)
        {
            boss1.SetUp(BOSSTYPE.MOVING, FIRETYPE.ICE, 30f, 1, 1f, false, 3);
        }
        else
        {
            boss1.SetUp(BOSSTYPE.MOVING, FIRETYPE.ICE, 10f, 1, 1f, false, 3);
        }
        // Each boss of the pair gets a reference to the other.
        boss.SetTweenBoss(boss1);
        boss1.SetTweenBoss(boss);

        myBosses.Add(boss);
        myBosses.Add(boss1);
    }

    public void RemoveBoss(InGameBoss boss)
    {
        // The Contains test makes removing an unlisted boss a no-op. With a tween pair, removing
        // one boss leaves Count at 1, so HasBoss stays true.
        if (myBosses.Contains(boss))
            myBosses.Remove(boss);
        if (myBosses.Count < 1)
            HasBoss = false;
    }

    public void DespawnBoss(InGameBoss boss)
    {
        // The IsSpawned test stops a second despawn of the same boss from reaching the pool.
        if (PoolManager.Pools["BombExp"].IsSpawned(boss.transform))
            PoolManager.Pools["BombExp"].Despawn(boss.transform);
    }


    public void CheckBombed(Vector3 pos)
    {
        Vector3 p;
        foreach(var x in myBosses)
        {
            p = x.transform.position;
            // Each boss's z is replaced by the test point's z, so only the x and y distance
            // counts.
            p.z = pos.z;

            // 60000 is a squared distance, a radius of about 245 units. For example, a boss 200
            // units away gives 40000 and is bombed. Every boss in range is hit, not only the
            // nearest.
            if(Vector3.SqrMagnitude(pos - p) < 60000)
            {
                x.OnBombed();
            }
        }
    }


    /// <summary>
    /// 返回是否撞上了然后做反馈
    /// </summary>
    /// <param name="pos">待测物位置</param>
    public bool CheckCollision(Vector3 pos)
    {
        Vector3 p;
        bool collided= false;
        foreach(var x in myBosses)
        {
            p = x.transform.position;
            p.z = pos.z;
            // The radius is 80 units. The method returns true if at least one boss was touched,
            // and each touched boss gets OnCollision.
            if(Vector3.SqrMagnitude(pos - p) < 80 * 80)
            {
                collided = true;
                x.OnCollision();
            }
        }
        return collided;
    }
}
