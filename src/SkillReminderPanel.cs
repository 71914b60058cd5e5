/*
 * Shows a one-time tip for a newly unlocked skill. ShowSkillReminderPanel freezes the balls,
 * points at the skill button, fills in the skill's title and text, and fades the panel in. A
 * finger lift then closes it through ClosePanel, which unfreezes the balls, fades out and, after
 * 0.2 s, broadcasts TutorialStart and hides the panel. Start must run first, because it finds the
 * child objects that both paths use.
 */
using UnityEngine;

public class SkillReminderPanel : MonoBehaviour {

    private TweenAlpha roundA;
    private TweenAlpha bgA;
    private TweenAlpha titleA;
    private TweenAlpha labelA;

    GameObject bgObj;
    Transform posTrans;
    UILabel skillLabel;//技能标签
    UISprite titleSpr;

	void Start ()
    {
        bgObj = transform.Find("bg").gameObject;
        posTrans = bgObj.transform.Find("Pos");
        bgObj.SetActive(false);

        skillLabel = bgObj.transform.Find("Label").GetComponent<UILabel>();
        titleSpr = bgObj.transform.Find("Title").GetComponent<UISprite>();
	}

    /// <summary>
    /// 技能按钮的触摸控制
    /// </summary>
    /// <param name="isTake"></param>
    protected void TakeShootPoint(bool isTake) 
    {
        // Finger detection on this object is switched on only while the panel is shown, so that
        // OnFingerUp can close it.
        this.gameObject.GetComponent<FingerUpDetector>().enabled = isTake;
        this.gameObject.GetComponent<FingerDownDetector>().enabled = isTake;
    }

    /// <summary>
    /// 显示技能提示界面
    /// </summary>
    public void ShowSkillReminderPanel() 
    {
        bgObj.SetActive(true);
        TakeShootPoint(true);

        MonsterListMgr.Instance.OnFrozenByTutorial();//冻结小球

        InGameUI.Instance.ShowSkillButtonReminder(posTrans.position);//显示技能按钮提示

        //显示技能标题图片
        titleSpr.spriteName = "skillReminder-" + LevelConfig.UnlockSkillId;
        //显示技能介绍信息
        switch (LevelConfig.UnlockSkillId)
        {
            // The title sprite name is built from the skill id, so id 2 gives skillReminder-2, and
            // only this fire skill title is resized, to 98 by 44. An id outside the switch keeps
            // the previous label text.
            case 2://技能2是火焰技能
                skillLabel.text = "发生爆炸，消除全屏小球";
                titleSpr.SetDimensions(98, 44);
                break;
            case 23://技能23是分裂技能
                skillLabel.text = "随机将几个小球变为爆炸球";
                break;
            case 1://技能1是冻结技能
                skillLabel.text = "暂停计时，并让小球静止";
                break;
            case 21://技能21是免费技能
                skillLabel.text = "随机生成几个免费技能";
                break;
            default:
                break;
        }

        AlphaOn();
    }

    /// <summary>
    /// 关闭技能面板
    /// </summary>
    void ClosePanel()
    {
        // Returning when the panel is already hidden stops a stray finger lift from unfreezing the
        // balls or playing the fade-out a second time.
        if (!bgObj.activeSelf)
        {
            return;
        }

        MonsterListMgr.Instance.DisFrozen();

        TakeShootPoint(false);

        InGameUI.Instance.MoveSkillButtonReminder();

        AlphaOff();

        this.Invoke("Close", 0.2f);
    }

    void OnFingerUp(FingerEvent e)
    {
        ClosePanel();
    }

    void Close()
    {
        // Exceptions from TutorialStart listeners are swallowed so that the panel is still hidden.
        try
        {
            Messenger.Broadcast("TutorialStart");
        }
        catch{}

        bgObj.SetActive(false);
    }

    //显示界面
    void AlphaOn()
    {
        TweenAlpha bgA = bgObj.GetComponent<TweenAlpha>();
        TweenAlpha bgLabelA = bgObj.transform.Find("Label").GetComponent<TweenAlpha>();
        TweenAlpha roundA = bgObj.transform.Find("Round").GetComponent<TweenAlpha>();
        TweenAlpha bgTitleA = bgObj.transform.Find("Title").GetComponent<TweenAlpha>();

        bgA.Play();
        bgLabelA.Play();
        roundA.Play();
        bgTitleA.Play();
    }
    //关闭界面
    void AlphaOff()
    {
        TweenAlpha bgA = bgObj.GetComponent<TweenAlpha>();
        TweenAlpha bgLabelA = bgObj.transform.Find("Label").GetComponent<TweenAlpha>();
        TweenAlpha roundA = bgObj.transform.Find("Round").GetComponent<TweenAlpha>();
        TweenAlpha bgTitleA = bgObj.transform.Find("Title").GetComponent<TweenAlpha>();

        bgA.PlayReverse();
        bgLabelA.PlayReverse();
        roundA.PlayReverse();
        bgTitleA.PlayReverse();
    }

	void Update () 
    {
	
	}
}
