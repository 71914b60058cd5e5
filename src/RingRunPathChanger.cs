/*
 * Runs the rounds of a ring run. Start finds the path animator, particle and free-skill point in
 * the scene, resets Round to 1 and loads the special monster list for that round. Each
 * "RingRoundOverDelay" message that matches the current round advances Round. Rounds 2 to 5 then
 * play the particle and reload the list 0.7 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class RingRunPathChanger : MonoBehaviour
{
    tk2dSpriteAnimator pathAnim;
    ParticleSystem changePathPar;
    GameObject freeSkillBornPoint;
    private List<Monster> tmpList = new List<Monster>();
    /// <summary>
    /// Static, so every instance shares it; Start resets it to 1.
    /// </summary>
    public static int Round = 1;
    // Use this for initialization
    void Start()
    {
        Messenger<int>.AddListener("RingRoundOverDelay", RingRoundOver);
        pathAnim = GameObject.Find("Scene").transform.Find("backGround/pathAnim").GetComponent<tk2dSpriteAnimator>();
        changePathPar = GameObject.Find("Scene").transform.Find("backGround/QiePingPar").GetComponent<ParticleSystem>();
        freeSkillBornPoint = GameObject.Find("FreeSkillBornPoint");
        Round = 1;
        ChangeList();
    }

    void OnDestroy()
    {
        // Removes the listener added in Start, so messages stop reaching this object once it is
        // destroyed.
        Messenger<int>.RemoveListener("RingRoundOverDelay", RingRoundOver);
    }

    void ChangeList()
    {
        LevelMgr.Instance.SetIsRing(true, 1);
        tmpList = MonsterCreator.Instance.GetSpecialList(Round);
        SkillBonusMgr.Instance.ClearAllBonus();
        // A nonzero FreeSkill id places that skill's bonus at the born point, or at (150, -100) if
        // no such object was found.
        if (MonsterCreator.Instance.FreeSkill != 0)
        {
            if (freeSkillBornPoint != null)
            {
                SkillBonusMgr.Instance.CreateBonusAt(new Vector3(freeSkillBornPoint.transform.position.x, freeSkillBornPoint.transform.position.y, 0), (Skill)MonsterCreator.Instance.FreeSkill, true);
            }
            else
            {
                SkillBonusMgr.Instance.CreateBonusAt(new Vector3(150, -100, 0), (Skill)MonsterCreator.Instance.FreeSkill, true);
            }
        }
        MonsterListMgr.Instance.ChangeMyList(tmpList);
        ShootPoint.Instance.RefreshMonster();
        ShootPoint.Instance.ClearRingShoot();
    }

    void RefreshList()
    {
        changePathPar.Play();
        Invoke("ChangeList", 0.7f);
    }

    public void RingRoundOver(int _round)
    {
        // Reports for any other round are ignored. After round 5 ends, Round becomes 6 and no list
        // is reloaded.
        if (_round == Round)
        {
            Round++;
            if (Round <= 5)
            {
                RefreshList();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
