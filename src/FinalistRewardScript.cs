/*
 * Shows the reward for a player placed just below the top three and claims it on click. Refresh
 * fills the rank and reward labels for the weekly list (type 1) or the daily list (type 2).
 * OnClick hands a reward request to a NetThreadProcessor that Update polls each frame. On success
 * it either moves on to the daily list or closes the reward module.
 */
using UnityEngine;

public class FinalistRewardScript : MonoBehaviour {
	 public UILabel rankLabel;
	 public UILabel rewardLabel;
	 
	 public int rank;
	 /// <summary>
	 /// 进行交互
	 /// </summary>
	 public MainSceneScript mainSceneScript;
	 /// <summary>
	 /// 玩家的排名信息
	 /// </summary>
	 public ScoreRankInfoMgr scoreRankInfoMgr;
	 public UISprite sprite;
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
	 private NetThreadProcessor processor = new NetThreadProcessor();
	 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process ();
	}
	
	public void Refresh(int type,int rank){
		Debug.Log("player.id=" + Player.Instance.PlayerId);
		gameObject.SetActive (true);
		this.type = type;
		// Only ranks 4 and 5 have weekly texts; any other rank leaves both labels as they were.
		if (type == 1) {
			switch(rank){
				case 4:
					rankLabel.text="第4名";
					rewardLabel.text="8000";
					break;
				case 5:
					rankLabel.text="第5名";
					rewardLabel.text="5000";
					break;
			}
		}
		if(type == 2){
			rankLabel.text="第"+rank+"名";
			// Daily reward bands: rank 7 shows 988 and rank 15 shows 588; outside 4 to 20 the
			// reward label is left unchanged.
			if(rank>=4 && rank<=10){
				rewardLabel.text="988";
			}else if(rank>=11 && rank<=20){
				rewardLabel.text="588";
			}
		}
	}
	
	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick(){
		processor.dialog = dialog;
		processor.load = load;
		processor.threadProcess = delegate {
			Player player = Player.Instance;
			player.GetPlayerDao().ReceiveRankReward(player,type);
			//确认接收
		    processor.isSucc=true;
		};
		processor.succProcess = delegate {
			Debug.Log(type == 1 && ScoreRankInfoMgr.playerRankInfos.SportFriendList.Count>0);
			//荣誉的第4，5，运动的4-20
			if(type == 1 && ScoreRankInfoMgr.playerRankInfos.SportFriendList.Count>0){
				gameObject.SetActive(false);
				scoreRankInfoMgr.Refresh(2);
			}else{
				//关闭奖励显示框
				mainSceneScript.CloseWeekRankRewardModule();
			}
		};
		processor.OpenLoadAndStartThread (); 
	}
}
