/*
 * The standard boss. SetUp stores the boss type, fire type, cooldown, shot count and health, then
 * starts the pattern chosen by the type. MOVING bosses follow a three-point iTween path, wait 2
 * seconds in OnMoveEnd, then repeat. FLASHING bosses jump to a random point every 3 seconds, and
 * STANDING bosses stay where they are. FireProc picks the attack from the fire type:
 * state-changing magic bullets, ice bullets, a roar, or by default a flying enemy monster of a
 * random kind. Bombing cancels movement and stuns the boss for three seconds, after which CanHurt
 * restarts the pattern.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalBoss : InGameBoss
{
    public ChangeBullet bulletPrefab;

    #region public funcs

    public virtual void SetUp(BOSSTYPE bossType,
        FIRETYPE fireType,
        float _cdTime,
        int _fireCount,
        float _scale,
        bool hideHealth,
        int _maxHealth)
    {
        base.SetUp(_scale, _maxHealth);
        myBossType = bossType;
        myFireType = fireType;
        cdTime = _cdTime;
        fireCount = _fireCount;

        HideHealth(hideHealth);

        switch (bossType)
        {
            case BOSSTYPE.MOVING:
                StartMove();
                break;
            case BOSSTYPE.STANDING:
                // Standing bosses only record their local height here; nothing here moves them.
                oriY = transform.localPosition.y;

                break;
            case BOSSTYPE.FLASHING:
                StartFlash();
                break;
        }
    }

    #region boss_action_proc

    protected void StartMove()
    {
        if (isDead)
            return;
        // The path starts at the current spot and runs through two new random points, so each lap
        // differs.
        Vector3[] path = new Vector3[]
        {
            transform.position,
            GeneratePathPoint(),
            GeneratePathPoint()
        };
        iTween.MoveTo(this.gameObject,
                    iTween.Hash("path", path,
                                "easetype", "linear",
                                "speed", speed, "oncomplete", "OnMoveEnd",
                                "name", this.gameObject.name));

    }

    protected void StartFlash()
    {
        if (isDead)
            return;

        // Teleports, then schedules the next jump, so the boss moves every 3 seconds until the
        // Invoke is cancelled.
        transform.position = GeneratePathPoint();
        OnFlashEnd();
    }

    protected void OnMoveEnd()
    {
        Invoke("StartMove", 2f);
    }

    void OnFlashEnd()
    {
        Invoke("StartFlash", 3f);
    }

    protected Vector3 GeneratePathPoint()
    {
        Vector3 p = Vector3.zero;

        // Integer Random.Range excludes its upper bound, so this yields 0 or 1, and each sign has
        // even odds.
        float sign = Random.Range(0, 2) < 1 ? -1 : 1;
        // The absolute x lies between 100 and 300. The absolute y runs from 100 up to 80 below the
        // camera height; for example, a CameraHeight of 480 gives 100 to 400. z is fixed at -3.
        p.x = sign * Random.Range(100f, 300f);

        sign = Random.Range(0, 2) < 1 ? -1 : 1;
        p.y = sign * Random.Range(100, BackgroundHeightAdaption.CameraHeight - 80);
        p.z = -3;

        return p;
    }

    #endregion

    protected override void FireProc()
    {

        // Any fire type other than MAGIC, ICE or ROAR, including NORMAL, falls through to
        // SearchAndFire.
        if (myFireType == FIRETYPE.MAGIC)
        {
            SearchAndFireMagic();
        }
        else if (myFireType == FIRETYPE.ICE)
        {
            SearchAndFireMagic(SpecialState.SHEILD);
        }
        else if (myFireType == FIRETYPE.ROAR)
        {
            Roar();
        }
        else
        {
            SearchAndFire();
        }
    }

    void Roar()
    {
        
        ExplosionMgr.Instance.MakeRoarExp(transform.position);
        ShootPoint.Instance.OnRoll();
        MonsterListMgr.Instance.OnRoared();
        // A roar interrupts any pending or running move; a moving boss resumes moving after 2
        // seconds.
        CancelInvoke("StartMove");

        try
        {
            iTween.StopByName(this.gameObject.name);
        }
        catch
        {
        }
        if (myBossType == BOSSTYPE.MOVING)
            Invoke("StartMove", 2f);

    }

    #endregion

    #region boss_core_func

    public override void OnBombed()
    {
        if (isDead || !canHurt) return;

        // Pending move or flash starts are cancelled so that none of them fires during the stun.
        CancelInvoke("StartMove");
        CancelInvoke("StartFlash");

        health--;
        UpdateHealthSpr();
        if (health <= 0)
        {
            Dead();
        }
        else
        {
            canHurt = false;
            yunObj.SetActive(true);
            Invoke("CanHurt", 3.0f);
            try
            {
                iTween.StopByName(this.gameObject.name);
            }
            catch
            {

            }
        }
    }

    public override void CancelCanHurtInvoke()
    {
        // BossMgr calls this for every boss. Dropping the scheduled CanHurt leaves a stunned boss
        // stunned until CanHurt is called directly.
        CancelInvoke("CanHurt");
    }

    public override void CanHurt()
    {
        canHurt = true;
        yunObj.SetActive(false);
        // STANDING bosses have nothing to restart.
        switch (myBossType)
        {
            case BOSSTYPE.MOVING:
                StartMove();
                break;
            case BOSSTYPE.STANDING:

                break;
            case BOSSTYPE.FLASHING:
                StartFlash();
                break;
        }
    }

    #endregion

    #region FIRE

    //查找并发射魔法弹
    protected void SearchAndFireMagic(SpecialState _state = SpecialState.EAT)
    {
        // Candidates are monsters that are not already in the requested state and whose kind is
        // not 0.
        List<Monster> all = MonsterListMgr.Instance.GetMyList();
        List<Monster> rs = new List<Monster>();
        foreach (var m in all)
        {
            if (m.Special != _state && m.GetKind() != 0)
                rs.Add(m);
        }

        // At least two candidates are needed. The integer range excludes its upper bound and
        // starts at 1, so index 0 is never picked; for example, 5 candidates give indices 1 to 3,
        // and 2 candidates always give index 1.
        if (rs.Count < 2) return;
        int startId = Random.Range(1, rs.Count - 1);
        for (int i = 0; i < fireCount; i++)
        {
            PreFire();
            // Each of the fireCount shots draws its index again, so several shots can land on the
            // same monster.
            FireMagic(rs[startId], _state);
            startId = Random.Range(1, rs.Count - 1);
        }
    }

    //查找并发射有色怪物
    protected void SearchAndFire()
    {
        List<Monster> all = MonsterListMgr.Instance.GetMyList();

        if (all.Count < 2) return;

        int startId = Random.Range(1, all.Count - 1);
        for (int i = 0; i < fireCount; i++)
        {
            // Scans from startId for the first neighbouring pair j and j+1 whose kinds are both
            // nonzero and both differ from a random kind k. Only that slot gets a shot, and if no
            // pair qualifies, this round fires nothing.
            for (int j = startId; j < all.Count - 1; j++)
            {
                int k = all[j].GetKind();

                k = UtilAlgorithm.GetRandomKind();

                int kprev, knext;
                kprev = all[j].GetKind();
                knext = all[j + 1].GetKind();
                if (k != kprev && k != knext && kprev != 0 && knext != 0)
                {
                    PreFire();
                    FireTo(all[j], k);
                    break;
                }
            }

            startId = Random.Range(1, all.Count - 1);
        }
    }

    //射击，发射方向与怪及终点两点连线平行
    protected void FireTo(Monster m, int kind)
    {
        // The shot is a monster spawned from MonsterPool with the given kind, no special state and
        // the FLYING state, then marked IsEnemy.
        mMonster = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();

        mMonster.SetKind(kind);
        mMonster.SetSpecial(SpecialState.NULL);
        mMonster.myState = MonsterState.FLYING;

        Vector3 fromPos = transform.position;
        // Aims at the path position five steps before the chosen monster's step. The direction is
        // flattened to x and y, and the shot launches at 1000 units.
        Vector3 toPos = LevelMgr.Instance.GetPosByStep(m.GetStep() - 5);

        mMonster.transform.position = fromPos;

        Vector3 dir = new Vector3(toPos.x - fromPos.x, toPos.y - fromPos.y, 0f);
        dir.Normalize();

        mMonster.OnShoot(dir * 1000);
        mMonster.IsEnemy = true;


        SoundMgr.Instance.PlaySound("发射", false);

    }

    protected void FireMagic(Monster m, SpecialState _state = SpecialState.EAT)
    {

        // The bullet is spawned at the boss's position, and FireTo then gives it its target and
        // state.
        ChangeBullet bullet = PoolManager.Pools["BulletPool"].Spawn(bulletPrefab.transform, transform.position, Quaternion.identity).GetComponent<ChangeBullet>();

        bullet.FireTo(m, _state);
    }

    #endregion
}
