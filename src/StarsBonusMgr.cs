/*
 * Drives the star-reward dialog. It compares the player's total stars and last claimed threshold
 * against the tier table from ResourcesMgr. It then shows a claimable tier, the next tier with the
 * stars still needed, or a tip when no tier is left. Open runs SetUp, which stores the chosen tier
 * index in chooseNumber and calls CanGet or CanntGet; both rebuild the reward icons under the
 * grid. GetButton records the claimed tier's amount on the player, opens the bonus dialog, and
 * reruns SetUp so the next tier appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// StarsBonus的管理类
/// </summary>
public class StarsBonusMgr : BaseDialog
{
    public UILabel titleLabel;
    public UILabel surplusLabel;
    public StarBonus bonusPre;
    public UIGrid grid;
    public UIButton getButton;
    public UISprite buttonSprite;
    public UISprite titleSprite;
    public UILabel tipLabel;
    public UISprite buttonMoveSprite;
    private BonusDialog bonusDialog;
    private bool isInited;
    /// <summary>
    /// Read from Player.StarBonus, which GetButton sets to the claimed tier's Amount; a tier counts
    /// as claimed when this is at least its Amount.
    /// </summary>
    private int starBonus;//最小的未领取的满足条件的奖励星星数
    private int starNumber;//玩家star总数
    /// <summary>
    /// Index into starList of the tier last chosen by SetUp; GetButton claims this tier.
    /// </summary>
    private int chooseNumber;
    private List<Star> starList = new List<Star>();//星星表
    private List<StarBonus> bonusList = new List<StarBonus>();//星星奖励表

    void Awake()
    {
        // The guard lets Open call Awake before Unity does without repeating the lookups.
        if (!isInited)
        {
            Body = transform.Find("Body").gameObject;
            isInited = true;
            bonusDialog = GameObject.Find("/PlatformPay").transform.Find("BonusDialog").GetComponent<BonusDialog>();
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// 设置大小星星可领取规则
    /// </summary>
    public void SetUp()
    {
        starBonus = Player.Instance.StarBonus;
        starNumber = Player.Instance.GetTotalStar();
        starList = ResourcesMgr.Instance.StarList;
        int starisnotenough = 0;
        int starList_num = 0;
        chooseNumber = 0;
        // The tiers are treated as ascending by Amount. Below the first tier, tier 0 is shown with
        // its shortfall and the claim loop below does not run.
        if (starNumber < starList[0].Amount)
        {
            starisnotenough = 30;
            starList_num = 0;
            chooseNumber = 0;
            CanntGet(chooseNumber);
        }
        else if (starNumber >= starList[starList.Count - 1].Amount)
        {
            // Past the last tier every tier is reached. CanntGet with an out-of-range index shows
            // the tip, and the loop below may still replace it with a claimable tier.
            chooseNumber = 10001;
            starList_num = starList.Count;
            CanntGet(chooseNumber);
        }
        else
        {
            // This sets starList_num to the count of tiers reached. The && stops before i + 1 is
            // read at the last index, because the stars are below the last Amount in this branch.
            for (int i = 0; i < starList.Count; i++)
            {
                if (starNumber >= starList[i].Amount && starNumber < starList[i + 1].Amount)
                {
                    starisnotenough = starList[i + 1].Amount;
                    starList_num = i + 1;
                }
            }
        }
        // This scans the reached tiers in order. The first one not yet claimed becomes claimable.
        // Each claimed one shows the following tier, so if all are claimed the next unreached
        // tier, or the tip, remains. Example: with Amounts 10, 20 and 30, 25 stars and StarBonus
        // 10, starList_num is 2; j=0 is claimed, then j=1 calls CanGet(1).
        for (int j = 0; j < starList_num; j++)
        {
            if (starBonus < starList[j].Amount)
            {
                chooseNumber = j;
                CanGet(chooseNumber);
                break;
            }
            else
            {
                chooseNumber = j;
                CanntGet(chooseNumber + 1);
            }

        }
    }
	
	/// <summary>
	    /// 星星够领取
	    /// </summary>
	    /// <param name="number">The number.</param>
    private void CanGet(int number)
    {
        DynamicButtonMgr.Instance.IsStarsEnough = true;
        ButtonMove();
        titleLabel.gameObject.SetActive(true);
        tipLabel.gameObject.SetActive(false);
        titleLabel.text = starList[number].Amount.ToString();
        surplusLabel.gameObject.SetActive(false);
        titleSprite.gameObject.SetActive(true);
        grid.gameObject.SetActive(true);
        Dictionary<int, int> Items = starList[number].ItemDic;
        getButton.enabled = true;
        buttonSprite.spriteName = "btn-green";
        Clear();
        foreach (KeyValuePair<int, int> pair in Items)
        {
            GameObject gob = Instantiate(bonusPre.gameObject) as GameObject;
            gob.transform.parent = grid.gameObject.transform;
            gob.transform.localScale = bonusPre.gameObject.transform.localScale;
            gob.transform.localPosition = Vector3.zero;
            StarBonus item = gob.GetComponent<StarBonus>();
            item.ItemId = pair.Key;
            item.Amount = pair.Value;
            bonusList.Add(item);
        }
        // Repositioning is delayed so the grid sees the newly parented children.
        Invoke("Refresh", 0.01f);
    }

    /// <summary>
	    /// 星星不够领取
	    /// </summary>
	    /// <param name="number">The number.</param>
    private void CanntGet(int number)
    {
        DynamicButtonMgr.Instance.IsStarsEnough = false;
        StopButtonMove();
        // An index past the table means every tier is done, so only the tip stays visible.
        if (number >= starList.Count)
        {
            titleLabel.gameObject.SetActive(false);
            getButton.gameObject.SetActive(false);
            surplusLabel.gameObject.SetActive(false);
            grid.gameObject.SetActive(false);
            titleSprite.gameObject.SetActive(false);
            tipLabel.gameObject.SetActive(true);
        }
        else
        {

            titleLabel.text = starList[number].Amount.ToString();
            getButton.gameObject.SetActive(true);
            getButton.enabled = false;
            buttonSprite.spriteName = "btn-gray";
            surplusLabel.gameObject.SetActive(true);
            titleSprite.gameObject.SetActive(true);
            grid.gameObject.SetActive(true);
            // Example: an Amount of 30 with 25 stars asks for 5 more.
            surplusLabel.text = "需要再收集" + (starList[number].Amount - starNumber) + "颗星星哦!";
            Dictionary<int, int> Items = starList[number].ItemDic;
            Clear();
            foreach (KeyValuePair<int, int> pair in Items)
            {
                GameObject gob = Instantiate(bonusPre.gameObject) as GameObject;
                gob.transform.parent = grid.gameObject.transform;
                gob.transform.localPosition = Vector3.zero;
                gob.transform.localScale = bonusPre.gameObject.transform.localScale;
                StarBonus item = gob.GetComponent<StarBonus>();
                item.ItemId = pair.Key;
                item.Amount = pair.Value;
                bonusList.Add(item);
            }
            Invoke("Refresh", 0.01f);
        }
    }

    /// <summary>
    /// Buttons the move.
    /// </summary>
    private void ButtonMove()
    {
        ButtonAnimation animation = buttonMoveSprite.gameObject.GetComponent<ButtonAnimation>();
    }

    /// <summary>
    /// Stops the button move.
    /// </summary>
    private void StopButtonMove()
    {
    }

    /// <summary>
    /// Refresh this instance.
    /// </summary>
    private void Refresh()
    {
        grid.repositionNow = true;
    }

    /// <summary>
    /// 清空列表数据
    /// </summary>
    private void Clear()
    {
        // The null check skips items that Unity has already destroyed.
        foreach (StarBonus bonus in bonusList)
        {
            if (bonus != null)
            {
                GameObject.Destroy(bonus.gameObject);
            }
        }
        bonusList.Clear();
    }

    public void Open()
    {
        if (!isInited)
        {//没有初始化则没有Body
            // This makes sure Body is set before base.Open, since the dialog can be opened before
            // Awake has run.
            Awake();
        }
        base.Open();
        PutToBaseDialogMgr();
        // The dialog is registered under its string name; Close removes the same key.
        LevelChooseController.PutForbitDic(this.ToString(), 1);
        SetUp();
    }

    public void Close()
    {
        base.Close();
        RemoveFromBaseDialogMgr();
        LevelChooseController.RemoveForbitDic(this.ToString());
    }

    public void GetButton()
    {
       
            // Both branches store the chosen tier's Amount, so SetUp then treats that tier and
            // every lower one as claimed.
            if (chooseNumber == starList.Count - 1)
            {
                Debugger.Log("if"+chooseNumber);
                Player.Instance.StarBonus = starList[chooseNumber].Amount;
            }
            else
            {
                Debugger.Log("else" + chooseNumber);
                Debugger.Log(starList[chooseNumber + 1].Amount);
                Player.Instance.StarBonus = starList[chooseNumber].Amount;
            }
            // The rewards go through the player DAO, and the result is shown in the bonus dialog;
            // SetUp then moves on to the next tier.
            bonusDialog.Open(Player.Instance.GetPlayerDao().StarBonus(Player.Instance, starList[chooseNumber].ItemDic));
            SetUp(); 
    }
}
