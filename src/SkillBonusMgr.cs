/*
 * Declares the skills and manages skill pickups. CreateBonusAt spawns a pickup from the "BombExp"
 * pool and records it. IfBonusCollision lets a monster collect the first pickup within 100 units.
 * DespwanSkillBonus removes a pickup from both the list and the pool, and ClearAllBonus applies
 * that to every pickup. CastSkill maps each Skill to its effect through ShootPoint,
 * MonsterListMgr, ExplosionMgr and Player.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The order matters, because pickups compare the numeric values: FIRE through COLORCHANGE (0 to 3)
/// are stored for the player, and AJUST onward (4 and up) are cast on collection.
/// </summary>
public enum Skill
{
    FIRE,//马上射出
    SLOW,//时缓
    ERASE,//消弹 与炸弹相连的球随机变类型
    COLORCHANGE,//转弯
    AJUST,//定身
    ERASE2,//电弹三连消 与电弹相连的球 随机变色 与之相同
    REPLACEBALL,//超级球
    FROZEN,//冰冻 本关之后再也不能掉落冰冻一次可冰冻当前屏幕所有怪
    COLORERASE//变色炸弹 产生无限连锁消除
};

public class SkillBonusMgr : SingletonDestroyable<SkillBonusMgr> {

    public SkillBonus skillBonusPrefab;

    List<SkillBonus> myBonusList = new List<SkillBonus>();
    int[] elcDic = new int[]
    {
        3,
        4,
        5,
        6,
        7,
        8
    };
    float[] timeDic = new float[]
    {
        10f,
        11f,
        12f,
        13f,
        14f,
        15f
    };
    float[] samePorb = new float[]
    {
        0f,
        0.1f,
        0.2f,
        0.3f,
        0.4f,
        0.5f,
    };
    /// <summary>
    /// Kind of the monster that last collected a pickup; it starts at 1.
    /// </summary>
    int lastKind = 1;

    bool _flag = false;

    public static SkillBonusMgr Instance
    {
        get
        {
            return (SkillBonusMgr)mInstance;
        }
        set
        {
            mInstance = value;
        }
    }

    void Start()
    {
    }
    public void CreateBonusAt(Vector3 pos, Skill magic,bool flag = false)
    {
        _flag = flag;
        Vector3 centerPos = pos + new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        centerPos.x = Mathf.Clamp(centerPos.x, 5f, Screen.width - 5f);
        centerPos.y = Mathf.Clamp(centerPos.y, 5f, Screen.height - 5f);
        SkillBonus bonus = PoolManager.Pools["BombExp"].Spawn(skillBonusPrefab.transform).GetComponent<SkillBonus>();
        // Vector3.back is (0, 0, -1), so the pickup sits 5 units lower on z than the given point.
        bonus.transform.position = pos + Vector3.back * 5f;

        if(_flag)
        {
            bonus.SetUp(magic, _flag);
        }
        else
        {
            bonus.SetUp(magic);
        }
        myBonusList.Add(bonus);
    }

    public bool IfBonusCollision(Monster m)
    {
        bool collided = false;
        if (myBonusList.Count < 1)
            return collided;
        Vector3 mPos = m.transform.position;
        for (int i = 0; i < myBonusList.Count; i++)
        {
            Vector3 bonusPos = myBonusList[i].transform.position;
            // 10000 is a squared distance, a radius of 100 units. Only the first pickup in range
            // counts, even when several overlap.
            if (Vector3.SqrMagnitude(mPos - bonusPos) < 10000)
            {
                collided = true;
                lastKind = m.GetKind();
                // OnCollected ends in DespwanSkillBonus, which removes this entry from the list.
                // The break leaves the loop before the shortened list is indexed again.
                myBonusList[i].OnCollected();
                break;
            }
        }
        return collided;
    }


    /// <summary>
    /// Each despawn also removes its entry from the list, so the loop walks it from the end.
    /// </summary>
    public void ClearAllBonus()
    {
        for(int i = myBonusList.Count - 1;i >= 0; i --)
        {
            DespwanSkillBonus(myBonusList[i]);
        }
        myBonusList.Clear();
    }

    public void DespwanSkillBonus(SkillBonus sb)
    {
        if (myBonusList.Contains(sb))
            myBonusList.Remove(sb);
        if(PoolManager.Pools["BombExp"].IsSpawned(sb.transform))
        {
            PoolManager.Pools["BombExp"].Despawn(sb.transform);
        }
    }

    public void CastSkill(Skill _skill,Vector3 pos,int level = 1)
    {
        // A negative level, as sent by a collected pickup, selects fixed strengths: ERASE2 uses 5,
        // FROZEN uses 12, and COLORERASE is never strong. Any other level uses the player's skill
        // bonuses.
        int i = level - 1;
        i = Mathf.Clamp(i, 0, 5);
        if(_skill == Skill.FIRE)
        {
            ShootPoint.Instance.OnFire();
        }
        else if(_skill == Skill.SLOW)
        {
            // The last argument is 5 plus the player's SLOW bonus; the other two arguments are
            // fixed.
            MonsterListMgr.Instance.OnSlow(0.5f, 1f, 5f + Player.Instance.GetSkillAdd(Skill.SLOW));
            ExplosionMgr.Instance.MakeIceExp(pos);
        }
        else if(_skill == Skill.ERASE)
        {
            MonsterListMgr.Instance.ClearFront(10);
        }
        else if(_skill == Skill.COLORCHANGE)
        {
            ShootPoint.Instance.OnChange();
        }
        else if(_skill == Skill.AJUST)
        {
            MonsterListMgr.Instance.OnAjustBird();
        }
        else if(_skill == Skill.ERASE2)
        {
            if(level < 0)
            {
                ShootPoint.Instance.OnElc(5);
            }
            else
                ShootPoint.Instance.OnElc((int)Player.Instance.GetSkillAdd(Skill.ERASE2));
        }        
        else if(_skill == Skill.REPLACEBALL)
        {
            ShootPoint.Instance.OnAny();
        }
        else if(_skill == Skill.FROZEN)
        {
            if (level < 0)
                MonsterListMgr.Instance.OnFrozen(12f);
            else
                MonsterListMgr.Instance.OnFrozen(Player.Instance.GetSkillAdd(Skill.FROZEN));
        }
        else if(_skill == Skill.COLORERASE)
        {
            if(level < 0)
            {
                ShootPoint.Instance.OnColorErase(false);
            }
            else
            {
                bool strong = false;
                // The COLORERASE bonus acts as a probability. For example, 0.3 makes the test pass
                // for 30 out of 100, so the erase is strong about 30% of the time.
                if(Random.Range(0f,100f) < Player.Instance.GetSkillAdd(Skill.COLORERASE) * 100)
                {
                    strong = true;
                }
                ShootPoint.Instance.OnColorErase(strong);
            }
        }
    }

    public int GetNumBonus()
    {
        return myBonusList.Count;
    }
}
