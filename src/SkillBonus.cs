/*
 * A skill pickup created by SkillBonusMgr. SetUp plays the animation named after the skill and,
 * unless flag is set, schedules a despawn after 8 seconds. Skills whose enum value is 3 or less
 * fly to a bottom-right screen point over one second and are then added to the player's skills.
 * Higher values stay in place and bob, and are cast at their position when collected. Collection
 * ends in SkillBonusMgr.DespwanSkillBonus, which also removes the pickup from the manager's list.
 */
using UnityEngine;

/// <summary>
/// 技能道具
/// </summary>
public class SkillBonus : MonoBehaviour {

    public tk2dSpriteAnimator bonusSpr;

    private Vector3 oriPos;
    private Skill mSkill;
    private bool _flag = false;

    public void SetUp(Skill s,bool flag = false)
    {
        _flag = flag;
        mSkill = s;
        bonusSpr.Play(s.ToString());
        oriPos = transform.position;
        // A reused pooled pickup may still have a despawn scheduled from its last use; cancelling
        // it keeps that from ending this one early.
        CancelInvoke("SelfDespawn");
        if(!_flag)
        {
            Invoke("SelfDespawn", 8f);
        }
        // Values above 3 are AJUST and later; FIRE through COLORCHANGE take the tween below.
        if((int)s > 3)
        {
            return;
        }
        // The target is 80 units in from the right edge and 45 units above the bottom, with
        // coordinates measured from the screen centre.
        Vector3[] path = new Vector3[]
        {
            transform.position,
            new Vector3(Screen.width * 0.5f - 80f, 45f - 0.5f *Screen.height , -3f)
        };
        iTween.MoveTo(gameObject,
                    iTween.Hash("path", path,
                                "easetype", "linear",
                                "time", 1f, "oncomplete", "OnCollected"));



    }

    public void OnCollected()
    {
        if((int)mSkill > 3)
        {
            // Level -1 makes CastSkill use its fixed strengths instead of the player's bonuses.
            SkillBonusMgr.Instance.CastSkill(mSkill, transform.position, -1);
        }
        else
        {
            Player.Instance.AddSkill(mSkill);
            InGameUI.Instance.RefreshText();            
        }
        SelfDespawn();
    }

    void SelfDespawn()
    {
        SkillBonusMgr.Instance.DespwanSkillBonus(this);
    }

    void Update()
    {
        // A pickup waiting to be hit bobs around the spawn point by up to 5 units horizontally and
        // 15 vertically; one flying to the corner is left to its tween.
        if((int)mSkill > 3)
            transform.position = oriPos + new Vector3(Mathf.Cos(Time.time) * 5f, Mathf.Sin(Time.time) * 15f, 0);
    }
}
