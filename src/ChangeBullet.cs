/*
 * A homing bullet that changes a monster's special state. FireTo stores the target and the state.
 * Each frame, Update re-aims at the target's current position at 500 units per second. Within 30
 * units it applies the state, calls MonsterListMgr.OnIce with iceNum when the state is SHEILD, and
 * returns itself to the pool. If no target is set, it despawns on its next frame.
 */
using UnityEngine;

public class ChangeBullet : MonoBehaviour
{
    Vector3 velocity;
    int kind;
    Monster targetMonster;
    SpecialState myState = SpecialState.EAT;


    public ParticleSystem myPar;

    /// <summary>
    /// Passed to MonsterListMgr.OnIce when a SHEILD bullet lands.
    /// </summary>
    int iceNum = 4;

    // Use this for initialization
    void OnSpawned()
    {
        kind = 0;
        velocity = Vector3.zero;
    }

    /// <summary>
    /// 指定变色目标
    /// </summary>
    public void FireTo(Monster m, SpecialState _state = SpecialState.EAT)
    {
        myState = _state;
        targetMonster = m;
    }

    void SelfDespawn()
    {
        myPar.Stop();
        myPar.Clear();
        PoolManager.Pools["BulletPool"].Despawn(transform);
    }


    // Update is called once per frame
    void Update()
    {
        if (targetMonster != null)
        {
            // The direction is recomputed every frame, so the bullet curves after a moving target.
            Vector3 dir = targetMonster.transform.position - transform.position;
            dir.Normalize();
            velocity = dir * 500f;

            transform.Translate(velocity * Time.deltaTime);
            if (Vector3.SqrMagnitude(transform.position - targetMonster.transform.position) < 30 * 30)
            {
                targetMonster.SetSpecial(myState);
                if(myState == SpecialState.SHEILD)
                {
                    MonsterListMgr.Instance.OnIce(targetMonster, iceNum);
                }
                SelfDespawn();
            }
        }
        else
        {
            SelfDespawn();
        }
    }
}
