/*
 * Holds the labels and slider of a result detail panel. SetUp writes score, gold and exp as plain
 * integer text. The other labels and the slider are not touched here.
 */
using UnityEngine;

public class DetailPanel : MonoBehaviour
{
	
    public UILabel scoreText;
    public UILabel rankText;
    public UILabel maxScoreText;

    public UILabel comboText;
    public UILabel cmoboScoreText;

    public UILabel clearText;
    public UILabel clearScoreText;

    public UILabel levelText;
    public UILabel levelScoreText;

    public UILabel roleText;
    public UILabel roleScoreText;

    public UILabel goldText;
    public UILabel expText;

    public UISlider levelProg;
    public UILabel levelProgText;


	
	public void SetUp(int score,int gold,int exp)
	{
	//数据初始化，设置文字
	   scoreText.text=score.ToString();
       goldText.text=gold.ToString();
       expText.text=exp.ToString();
	}
	
	
}
