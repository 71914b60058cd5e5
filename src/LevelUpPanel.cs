/*
 * Fills the level-up reward panel: SetUp clears the labels, writes a diamond or gold count on the
 * first row and a life count on the second, shows the score bonus as a percentage, and then asks
 * lnc to refresh.
 */
using UnityEngine;

/// <summary>
/// 晋级界面的UI
/// </summary>
public class LevelUpPanel : MonoBehaviour
{
    public UILabel rewardText1;
    public UILabel rewardText2;
    public UISprite rewardSpr1;
    public UISprite rewardSpr2;
    public UILabel addScoreText;
    public LevelNumberController lnc;


    void Start() 
    {

	}

    /// <summary>
    /// 构建界面
    /// </summary>
    /// <param name="numDimand">奖钻石数量</param>
    /// <param name="numGold">奖金币数量</param>
    /// <param name="numHealth">奖生命数量</param>
    public void SetUp(int numDimand, int numGold, int numHealth, float addScore)
    {
        // The labels are cleared first because the reward branches append with +=, so text from an
        // earlier call would otherwise remain.
        rewardText1.text = string.Empty;
        rewardText2.text = string.Empty;
        addScoreText.text = string.Empty;

        //钻石
        if (numDimand > 0)
        {
            rewardSpr1.spriteName = "zuanshi";
            rewardText1.text += " X " + numDimand;
        }

        //金币
        if (numGold > 0) 
        {
            rewardSpr1.spriteName = "gold";
            rewardText1.text += " X " + numGold;
        }

        //生命
        if (numHealth > 0)
        {
            rewardText2.text += " X " + numHealth;
        }

        // F1 keeps one decimal, so an addScore of 12.34 shows as 12.3%.
        addScoreText.text = "分数加成: " + addScore.ToString("F1") +"%";

        lnc.Refresh();
    }
}
