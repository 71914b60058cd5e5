/*
 * Switches the level between its normal path and a ring path, with a short particle transition
 * between them. PathChange rejects a request for the state already running, allows one ring per
 * wave, plays the particle and calls Change 0.7 seconds later. On entering the ring, Change saves
 * a copy of the player's monster list and swaps in a special list. On leaving, it picks one of
 * three path animations without an immediate repeat, despawns the special monsters and restores
 * the saved list. About one exit in four also shows a boss warning, freezes monsters and spawns a
 * boss three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathChanger : MonoBehaviour
{    
    public tk2dSpriteAnimator pathAnim;
    public ParticleSystem changePathPar;
    public ParticleSystem reminderPar;
    public tk2dSprite bgSpr;
    
    /// <summary>
    /// Wave index of the last ring entered; compared in PathChange so each wave gets at most one
    /// ring.
    /// </summary>
    int lastWave;
    bool isRing;
    /// <summary>
    /// The two most recent normal-path picks. They are only updated when leaving the ring.
    /// </summary>
    int lastRandomNumber;
    int lastlastRandomNumber;
    int randomNumber;
    /// <summary>
    /// Set once path 1 or path 2 has been shown; when both are set, Change may repeat the pick
    /// before last.
    /// </summary>
    bool pathChoose2;
    bool pathChoose3;
    List<Monster> tmpList = new List<Monster>();
    /// <summary>
    /// Copy of the player's list, saved on entering the ring and restored on leaving it.
    /// </summary>
    List<Monster> tmpMyList = new List<Monster>();
    // Use this for initialization
    void Start()
    {
        if (LevelMgr.Instance.IsEndlessLevel())
        {
            pathAnim.Play("-1");
        }
        LevelMgr.Instance.SetIsRing(false, 0);
        lastWave = 0;
        bgSpr.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
    }

    void ReadSpecialList()
    {
        if (SpecialTutorial.IsSpecialTutorial)
        {
            tmpList = MonsterCreator.Instance.GetSpecialList(2);
        }
        else
        {
            tmpList = MonsterCreator.Instance.GetSpecialList(-1);
        }
    }

    void PathChange(bool _isRing)
    {
        
        // Ignores a ring request while RINGRUN is running, or a normal request while RUN is
        // running. The switch to RUN itself only happens later, in Change.
        if ((GameStateController.Instance.GetGameState() == GameState.RINGRUN && _isRing) ||
            (GameStateController.Instance.GetGameState() == GameState.RUN && (!_isRing)) )
        {
            return;
        }
        
        isRing = _isRing;
        if (isRing)
        {
            if (lastWave == MonsterCreator.Instance.GetWaveIndex())
                return;
            GameStateController.Instance.ChangeToState(GameState.RINGRUN);
        }
        changePathPar.Play();
        Invoke("Change", 0.7f);
        
    }

    void Change()
    {     
        // Draws until the value differs from the last pick and either differs from the one before
        // or both flags are set. Example: last 1, before last 0, no flags set, so only 2 is
        // accepted. If all tries fail, the final draw is used.
        for (int i = 0; i < 10000;i++ )
        {
            randomNumber = Random.Range(0, 3);
            if (randomNumber != lastRandomNumber)
            {
                if (randomNumber != lastlastRandomNumber || (pathChoose2 && pathChoose3))
                    break;
            }
        }
        LevelMgr.Instance.SetIsRing(isRing, randomNumber);
        if (isRing)
        {
            bgSpr.gameObject.SetActive(true);
            lastWave = MonsterCreator.Instance.GetWaveIndex();
            ReadSpecialList();
            // A new list is built here, so the saved copy is separate from the list that
            // ChangeMyList replaces.
            tmpMyList = new List<Monster>(MonsterListMgr.Instance.GetMyList());
            ShootPoint.Instance.RefreshMonster();
            SkillBonusMgr.Instance.ClearAllBonus();
            MonsterListMgr.Instance.ChangeMyList(tmpList);
            pathAnim.Play("-2");
            if (!SpecialTutorial.IsSpecialTutorial && !TalkingPanel.IsShowing)
            {
                Messenger<string>.Broadcast("SpecialReminder", "d");
            }
        }
        else
        {
            bgSpr.gameObject.SetActive(false);
            GameStateController.Instance.ChangeToState(GameState.RUN);
            InGameUI.Instance.OnDisBallShower();
            if (randomNumber == 0)
            {
                lastlastRandomNumber = lastRandomNumber;
                pathAnim.Play("-1");
                lastRandomNumber = 0;
            }
            if (randomNumber == 1)
            {
                lastlastRandomNumber = lastRandomNumber;
                pathAnim.Play("2");
                lastRandomNumber = 1;
                pathChoose2 = true;
            }
            if (randomNumber == 2)
            {
                lastlastRandomNumber = lastRandomNumber;
                pathAnim.Play("3");
                lastRandomNumber = 2;
                pathChoose3 = true;
            }

            // Special monsters still alive from the ring are despawned before their list is
            // cleared.
            for (int i = 0; i < tmpList.Count; i++)
            {
                tmpList[i].SelfDespawn();
            }
            if (Random.Range(0, 4) < 1)//约25%
            {
                Messenger.Broadcast("ShowBossReminder");
                // Monsters stay frozen until CreateBoss unfreezes them three seconds later.
                MonsterListMgr.Instance.OnFrozenByTutorial();
                Invoke("CreateBoss", 3f);
            }
            
            tmpList.Clear();
            MonsterListMgr.Instance.ChangeMyList(tmpMyList);
            tmpMyList.Clear();

        }
    }

    void CreateBoss()
    {
        BossMgr.Instance.CreateBossAt(Vector3.up*800f, BOSSTYPE.MOVING, FIRETYPE.NORMAL, 5f, 1, 1f, false, 3);
        MonsterListMgr.Instance.DisFrozen();
    }
}
