using UnityEngine;
/// <summary>
/// 荣誉排行中的冠军奖励控制脚本
/// </summary>
public class CupRewardScript : MonoBehaviour {
	/// <summary>
	/// 杯
	/// </summary>
	public UISprite cupSprite;
	/// <summary>
	/// 比赛名次
	/// </summary>
	public UISprite fontSprite;
	/// <summary>
	/// 提示文字
	/// </summary>
	public UILabel tipLabel;
	/// <summary>
	/// 奖励
	/// </summary>
	public UILabel rewardLabel;
	/// <summary>
	/// 排名
	/// </summary>
	public int rank;
	/// <summary>
	/// 进行交互
	/// </summary>
	public MainSceneScript mainSceneScript;
	/// <summary>
	/// 玩家的排名信息
	/// </summary>
	public ScoreRankInfoMgr scoreRankInfoMgr;
	/// <summary>
	/// 对话框
	/// </summary>
	public Dialog dialog;
	/// <summary>
	/// 等待框
	/// </summary>
	public Load load;
	/// <summary>
	/// 进行的比赛类型，1为荣誉，2为运动
	/// </summary>
	private int type;
	/// <summary>
	/// One processor is shared by every click, and each OnClick replaces its dialog, load box and
	/// callbacks.
	/// </summary>
	private NetThreadProcessor processor = new NetThreadProcessor();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process ();
	}
	
	/// <summary>
	/// 刷新显示 Refresh the specified type and rank.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='rank'>
	/// Rank.
	/// </param>
	public void Refresh(int type,int rank){
		gameObject.SetActive (true);
		this.type = type;
		// Type 1 is the weekly honour ranking ("上周"). Any other type is worded as the daily sport
		// ranking ("昨天").
		string typeStr = type==1?"上周":"昨天";
		// Only ranks 1 to 3 are handled. Any other rank leaves the sprites and labels set by the
		// previous call.
		switch (rank) {
		case 1:
			cupSprite.spriteName="cup-gold";
			tipLabel.text="好厉害！你在"+typeStr+"获得了金冠";
			 fontSprite.spriteName="font-first";
			// Rewards are fixed per rank: type 1 gives 20000/15000/10000, and other types give
			// 8888/5888/2888.
			if(type==1){
				rewardLabel.text="20000";
			}else{
				rewardLabel.text="8888";
			}
			break;
		case 2:
			cupSprite.spriteName="cup-silver";
			tipLabel.text="好厉害！你在"+typeStr+"获得了银冠";
			fontSprite.spriteName="font-second";
			if(type==1){
				rewardLabel.text="15000";
			}else{
				rewardLabel.text="5888";
			}
			break;
		case 3:
			cupSprite.spriteName="cup-cu";
			tipLabel.text="好厉害！你在"+typeStr+"获得了铜冠";
			fontSprite.spriteName="font-third";
			if(type==1){
				rewardLabel.text="10000";
			}else{
				rewardLabel.text="2888";
			}
			break;
		}
	}
	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick(){
		processor.dialog = dialog;
		processor.load = load;
		// isSucc is set only after ReceiveRankReward returns, so an exception there leaves it
		// unset.
		processor.threadProcess = delegate {
			Player player = Player.Instance;
			player.GetPlayerDao().ReceiveRankReward(player,type);
			//确认接收
		    processor.isSucc=true;
		};
		// After the honour reward, a non-empty sport list hides this panel and opens the sport
		// ranking so its reward can be claimed as well.
		processor.succProcess = delegate {
			//荣誉奖励领取成功后，有运动排行时切换到运动排行
			if(type==1 && ScoreRankInfoMgr.playerRankInfos.SportFriendList.Count>0){
				gameObject.SetActive(false);
				scoreRankInfoMgr.Refresh(2);
			}else{
				//关闭奖励显示框
				mainSceneScript.CloseWeekRankRewardModule();
			}
		};
		processor.OpenLoadAndStartThread (); 
	}
	
	 public void ShareButton()
    {
    	StartCoroutine(LoadImgs.GetCapture());
    }
	
}
