using UnityEngine;
/// <summary>
/// 周排名(领奖界面)和运动排行 显示信息
/// </summary>
public class ScoreRankInfo : MonoBehaviour {
	/// <summary>
	/// 奖牌图标
	/// </summary>
	public UISprite medalSprite;
	/// <summary>
	/// 排名
	/// </summary>
	public UILabel rankLabel;
	/// <summary>
	/// 名字
	/// </summary>
	public UILabel nameLabel;
	/// <summary>
	/// 头像
	/// </summary>
	public UISprite headSprite;
	/// <summary>
	/// 最高分,针对周排名（领奖界面）
	/// </summary>
	public UILabel scoreLabel;
	/// <summary>
	/// 炮台图象
	/// </summary>
	public UISprite cannonSprite;
	/// <summary>
	/// 炮台等级
	/// </summary>
	public UILabel cannonLevelLabel;
	/// <summary>
	/// 玩家排名信息
	/// </summary>
	public PlayerFriend playerFriend;
	/// <summary>
	/// 底部图片
	/// </summary>
	public UISprite bottom;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// 刷新信息 针对周排行
	/// </summary>
	public void Refresh(int type){
		// A row without a playerFriend is hidden instead of filled.
		if(playerFriend!=null){
			Debug.Log(playerFriend.PlayerId + " " + playerFriend.Name);
			nameLabel.text=playerFriend.Name;
			// Type 1 shows last week's score; any other type shows the last daily score.
			scoreLabel.text = type == 1?playerFriend.LastWeekScore+"":playerFriend.LastDailyScore+"";
			cannonSprite.spriteName="cannon-rank-"+playerFriend.CannonId;
			cannonLevelLabel.text="LV."+playerFriend.CannonLevel;
			rankLabel.text=playerFriend.Rank+"";
			//非本玩家
			if(!playerFriend.PlayerId.Equals(Player.Instance.PlayerId)){
				// Other players' rows get the plain background, and the local player's row gets
				// the orange one.
				bottom.spriteName="bottom";
			}else{
				//本玩家
				bottom.spriteName="bottom-orange";
			}
			//前三使用奖牌
			if(playerFriend.Rank>=1 && playerFriend.Rank<=3){
				// Ranks 1-3 show the "medals-N" sprite in place of the number label.
				medalSprite.spriteName="medals-"+playerFriend.Rank;
				rankLabel.gameObject.SetActive(false);
			}else{
				medalSprite.gameObject.SetActive(false);
				rankLabel.gameObject.SetActive(true);
			}
			// The row is activated only after every field has been filled.
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}
	}
}
