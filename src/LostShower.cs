/*
 * Builds the failure screen. SetUp hides the skill hint, plays the failure music and shows the
 * score. It then reads the level's parallel sprite and text lists from the LevelConfig object and
 * marks up to two missions as success or failed. Each mission text is either a done/target pair or
 * a plain target score that is compared with the current score. Finally it picks a tip sprite from
 * the current stage type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 失败后显示的界面
/// </summary>
public class LostShower : MonoBehaviour {

    public UILabel scoreLabel;
    public UISprite[] xSprs;
    public MissionShower[] myShowers;
    public UISprite tipTextSpr;

    /// <summary>
    /// 构建界面
    /// </summary>
	public void SetUp() 
    {
        InGameUI.Instance.ShowPaySkillHand(false, 0);
        InGameUI.Instance.skillShower.hand.SetActive(false);
        InGameUI.Instance.skillShower.SetLightShow(false);



        //播放失败音效
        SoundMgr.Instance.LoadMusic("失败音乐");
        SoundMgr.Instance.PlaySound("失败音乐", false);
        SoundMgr.Instance.SetVol("失败音乐", 0.4f);


        LevelConfig levelConfig = GameObject
            .Find("LevelConfig").GetComponent<LevelConfig>();
        List<string> sprList = levelConfig.sprList;
        List<string> textList = levelConfig.textList;

        this.scoreLabel.text = "得分:" + ScoreMgr.Instance.GetScore();


        // The two lists are read together by index, so empty or unequal lists stop here, after the
        // score and music are set but before any mission or tip sprite is touched.
        if (sprList.Count < 1 || sprList.Count != textList.Count)
        {
            return;
        }

        // With a single mission, the first shower is moved, the score label is shifted down 30
        // units and the second shower is hidden, so xSprs[1] keeps whatever it held before.
        if (sprList.Count == 1)
        {
            this.myShowers[0].transform.localPosition = new Vector3(-24, -180, 0);
            this.scoreLabel.transform.localPosition += Vector3.down * 30;

            this.myShowers[1].gameObject.SetActive(false);
        }
        else
        {
            try
            {
                // A "done/target" text such as "3/5" counts as failed because 3 < 5. Text without
                // '/' throws on parts[1] and falls to the catch, which compares the plain number
                // with the current score.
                string[] parts = textList[1].Split('/');
                if (int.Parse(parts[0]) < int.Parse(parts[1]))
                {
                    this.xSprs[1].spriteName = "failed";
                }
                else
                {
                    this.xSprs[1].spriteName = "success";
                }
            }
            catch
            {
                int targetScore = int.Parse(textList[1]);
                if (ScoreMgr.Instance.GetScore() < targetScore)
                {
                    this.xSprs[1].spriteName = "failed";
                }
                else
                {
                    this.xSprs[1].spriteName = "success";
                }
            }
        }

        // The first mission uses the same rule as the second, so 5/5 gives success. Text that is
        // neither a pair nor a number falls through both catches and is marked failed.
        try
        {
            string[] parts = textList[0].Split('/');
            if (int.Parse(parts[0]) < int.Parse(parts[1]))
            {
                this.xSprs[0].spriteName = "failed";
            }
            else
            {
                this.xSprs[0].spriteName = "success";
            }
        }
        catch
        {
            try
            {
                int targetScore = int.Parse(textList[0]);
                if (ScoreMgr.Instance.GetScore() < targetScore)
                {
                    this.xSprs[0].spriteName = "failed";
                }
                else
                {
                    this.xSprs[0].spriteName = "success";
                }
            }
            catch 
            {
                this.xSprs[0].spriteName = "failed";
            }
        }


        

        // The loop is capped at two because only two showers are laid out; any third list entry is
        // ignored.
        for (int i = 0; i < sprList.Count && i < 2; i++)
        {
            myShowers[i].SetUp(sprList[i], textList[i]);
        }

        // Stage type 1 maps to t3, type 4 to t2, and any other type to t1.
        int type = ResourcesMgr.Instance.GetStageType(LevelMgr.Instance.GetCurLevel());
        if (type == 1)
        {
            tipTextSpr.spriteName = "t3";
        }
        else if (type == 4)
        {
            tipTextSpr.spriteName = "t2";
        }
        else
        {
            tipTextSpr.spriteName = "t1";
        }
    }
}
