/*
 * Shows a round banner with per-round ratings in the ring run mode, driven by Messenger events.
 * RingRoundComboed keeps the largest combo of the current round, and RingRoundOver opens the
 * banner, freezes the balls and rates the round. ClosePanel resets the combo, plays the tween in
 * reverse and hides the banner shortly after. Start must run before either event arrives, because
 * it finds the child objects that ShowRound uses.
 */
using UnityEngine;

/// <summary>
/// 环之逐绽关卡提醒面板 
/// </summary>
public class RingRunRemindPanel : MonoBehaviour 
{

    private UISprite numTitleSpr;//数字图标
    public UISprite[] pingJiaSprs;//评价等级
    private TweenPosition bankTween;//标牌的运动跟踪器

    private RingRunPathChanger ringRunPathChanger;//动态路径控制器

    private GameObject bankObj;
    private GameObject maskObj;

    int maxCombo;//轮次中最大的combo值
    int numRound = 1;//当前轮次

    void Start() 
    {
        // These listeners are paired with the RemoveListener calls in OnDestroy, so a destroyed
        // panel is not called by later broadcasts.
        Messenger<int,int>.AddListener("RingRoundOver", ShowRound);
        Messenger<int>.AddListener("RingRoundComboed", RingRoundComboed);

        numTitleSpr = transform.Find("bank").Find("roundNum").gameObject.
            GetComponent<UISprite>();

        bankTween = transform.Find("bank").gameObject.
            GetComponent<TweenPosition>();

        bankObj = transform.Find("bank").gameObject;
        maskObj = transform.Find("ShieldButton").gameObject;
		bankObj.SetActive(false);
        maskObj.SetActive(false);

        numRound = 1;
        maxCombo = 0;
	}

    void OnDestroy()
    {
        Messenger<int,int>.RemoveListener("RingRoundOver", ShowRound);
        Messenger<int>.RemoveListener("RingRoundComboed", RingRoundComboed);
    }

    /// <summary>
    /// 每次轮次中的每次消除后发送消息
    /// </summary>
    /// <param name="_combo">消除球数</param>
    void RingRoundComboed(int _combo)
    {
        if (_combo > maxCombo)
        {
            maxCombo = _combo;
        }
    }

    /// <summary>
    /// 显示环之逐绽的轮次界面
    /// </summary>
    /// <param name="_numRound">当前轮次值</param>
    /// <param name="_numLeftBall">剩余球数</param>
    public void ShowRound(int _numRound, int _numLeftBall)
    {
        // Rounds below the static RingRunPathChanger.Round are ignored, and any round above 5 ends
        // the ball run instead of opening the banner.
        if (_numRound < RingRunPathChanger.Round)
        {
            return;
        }
        if (_numRound > 5)
        {
            Messenger.Broadcast("BallOver");
            return;
        }
        

        MonsterListMgr.Instance.OnFrozenByTutorial();

        numRound = _numRound;//记录当前轮次
        bankObj.SetActive(true);
        maskObj.SetActive(true);
        bankTween.Play();
        numTitleSpr.spriteName = "round" + _numRound;//设置标牌上显示的数字

        //设置评价等级精灵的可见性
        for (int i = 0; i < 5; i++)
        {
            // One rating slot is shown per round reached, so round 3 keeps slots 0 to 2 visible
            // and hides 3 and 4; pingJiaSprs needs at least 5 entries.
            if (i + 1 > _numRound)
            {
                pingJiaSprs[i].gameObject.SetActive(false);
            }
            else 
            {
                pingJiaSprs[i].gameObject.SetActive(true);
            }
        }
        
        //根据maxCombo判断其评价等级
        if (maxCombo >= MonsterCreator.Instance.ConditionA && _numLeftBall < 1)
        {
            // A needs both the A combo threshold and no balls left, while B needs only the B
            // threshold. Only this round's slot is rewritten, so earlier slots keep their letters.
            pingJiaSprs[_numRound-1].spriteName = "A";
        }
        else if (maxCombo >= MonsterCreator.Instance.ConditionB)
        {
            pingJiaSprs[_numRound - 1].spriteName = "B";
        }
        else 
        {
            pingJiaSprs[_numRound-1].spriteName = "C";
        }
        ExplosionMgr.Instance.MakePingJiaPar(_numRound - 1, InGameUI.Instance.GetPosByUIPos(pingJiaSprs[_numRound - 1].transform.position));
	}

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void ClosePanel()
    {
        try
        {
            Messenger<int>.Broadcast("RingRoundOverDelay",numRound);
        }
        catch { }
        // maxCombo is reset here so the next round's rating starts from 0. Close runs 0.3 s later
        // to hide the banner and unfreeze the balls after the reverse tween.
        maxCombo = 0;
        bankTween.PlayReverse();
        this.Invoke("Close", 0.3f);

        if (numRound >= 5)
        {
            Messenger.Broadcast("BallOver");
        }
    }

    void Close()
    {
        bankObj.SetActive(false);
        maskObj.SetActive(false);

        MonsterListMgr.Instance.DisFrozen();
    }
}
