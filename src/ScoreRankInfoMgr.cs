/*
 * Builds and drives the weekly and daily rank lists on the rank reward screen. Refresh() picks the
 * weekly list when it has entries, else the daily one, and clones one ScoreRankInfo row per
 * PlayerFriend into the grid; when both lists are empty it closes the module. OnClick finds the
 * player's position in the current list and opens the cup view or the finalist view, or claims the
 * reward directly through the processor polled in Update. The static playerRankInfos must be set
 * before these run, and type decides which list every later step uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreRankInfoMgr : MonoBehaviour {
	/// <summary>
	/// 排名信息
	/// </summary>
	public ScoreRankInfo scoreRankInfo;
	/// <summary>
	/// 进行交互
	/// </summary>
	public MainSceneScript mainSecenScript;
	/// <summary>
	/// 当前使用
	/// </summary>
	public UIScrollView scrollView;
	/// <summary>
	/// 当前使用
	/// </summary>
	public UIGrid grid;
	/// <summary>
	/// 对话框
	/// </summary>
	public Dialog dialog;
	/// <summary>
	/// 加载框
	/// </summary>
	public Load load;
	/// <summary>
	/// 排名类型，周排名和运动排名
	/// </summary>
	private int type;
	private NetThreadProcessor processor = new NetThreadProcessor();
	/// <summary>
	/// 排名信息列表
	/// </summary>
	private List<ScoreRankInfo> scoreRankList = new List<ScoreRankInfo>();
	private Vector2 clipOffset;
	private Vector3 scrollViewInitPosition;
	/// <summary>
	/// 金冠配置脚本
	/// </summary>
	public CupRewardScript cupReward;
	/// <summary>
	/// 进入决赛圈的配置脚本
	/// </summary>
	public FinalistRewardScript finalistReward;
	/// <summary>
	/// 保存整个对象
	/// </summary>
	public GameObject gameObj;
	/// <summary>
	/// 本周或者昨天的排名列表标题
	/// </summary>
	public UILabel titleLabel;
	/// <summary>
	/// Static, so the automatic list shows once per run across all instances; Refresh(int) does not
	/// check it.
	/// </summary>
	public static bool isShowed=false;
	public static PlayerRankInfos playerRankInfos=null;
	
	// Use this for initialization
	void Start () {
		processor.dialog = dialog;
		processor.load = load;
	}
	
	// Update is called once per frame
	void Update () {
		processor.Process ();
		
	}
	
	public void Refresh(){
		gameObj.SetActive (true);
		if (playerRankInfos != null && !isShowed) {
			//先显示周排名
			if (playerRankInfos.PlayerFriendList.Count != 0) {
				type=1;
				titleLabel.text="每周排行";
				InitScoreRankList(playerRankInfos.PlayerFriendList,type);
			} else if (playerRankInfos.SportFriendList.Count != 0) {
				type=2;
				titleLabel.text="每日排行";
				InitScoreRankList(playerRankInfos.SportFriendList,type);
			}
			//本周和上周的排名均为空
			if(playerRankInfos.PlayerFriendList.Count==0 && playerRankInfos.SportFriendList.Count==0)
			{
				//关闭奖励显示框
				mainSecenScript.CloseWeekRankRewardModule();
			}
			//只显示一次排行框
			isShowed=true;
		}
		
	}
	/// <summary>
	/// 刷新信息
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	public void Refresh(int type){
		gameObj.SetActive (true);
		if (playerRankInfos != null) {
			this.type=type;
			
			if (type==1 && playerRankInfos.PlayerFriendList.Count != 0) {
				titleLabel.text="每周排行";
				InitScoreRankList(playerRankInfos.PlayerFriendList,type);
			} 
			if (type == 2 && playerRankInfos.PlayerFriendList.Count != 0) {
				titleLabel.text="每日排行";
				InitScoreRankList(playerRankInfos.SportFriendList,type);
			}
		}
	}

	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick(){
		bool isFind = false;
		int n = 0;
		Player player = Player.Instance;
		List<PlayerFriend> playerFriendList = type == 1? playerRankInfos.PlayerFriendList : playerRankInfos.SportFriendList;
		//查找本玩家的名次
		foreach (PlayerFriend pf in playerFriendList) {
			// n ends as the player's 1-based position, so the third entry gives 3; if the player
			// is absent, the loop runs to the end and n equals the list size.
			n++;
			if (pf.PlayerId.Equals(player.Id)) {
				isFind = true;
				break;
			}
		}
		Debug.Log(n);
		//周排行前5名、每日排行前20名有奖励
		if (!isFind || (type == 1 && n > 5) || (type == 2 && n > 20)) {
			processor.dialog = dialog;
			processor.load = load;
			processor.threadProcess = delegate {
				//接收奖励
				player.GetPlayerDao().ReceiveRankReward(player, type);
				processor.isSucc = true;
			};
			processor.succProcess = delegate {
				gameObj.SetActive(false);
				if (type == 1){
					//切换到运动的奖励页面
					if(playerRankInfos.SportFriendList.Count>0){
						// Refresh(2) also sets type to 2, so the next click searches the daily
						// list.
						Refresh(2);
					}else{
						//运动排行无奖励的话，关闭奖励显示框
						mainSecenScript.CloseWeekRankRewardModule();
					}
				}else{
					mainSecenScript.CloseWeekRankRewardModule();
				}
			};
			processor.dialogCancelProcess = delegate{
				mainSecenScript.CloseWeekRankRewardModule();
			};
			processor.OpenLoadAndStartThread();
		} else {
			gameObj.SetActive(false);
			//前三名
			if(n<4){
				//冠军排名配置
				cupReward.Refresh(type,n);
			}else{
				//进入决赛圈排名的配置
				finalistReward.Refresh(type,n);
			}
		}
		
	}
	
	
	/// <summary>
	/// 清空排名列表
	/// </summary>
	private void ClearScoreRankList(){

		// Unity's Destroy takes effect at the end of the frame, so the old rows still exist while
		// the new list is being built.
		foreach (ScoreRankInfo sri in scoreRankList){
			Destroy(sri.gameObject);
		}
		
		scoreRankList.Clear ();
		
	}
	
	/// <summary>
	/// 初始化排名列表
	/// </summary>
	private void InitScoreRankList(List<PlayerFriend> playerFriendList,int type){
		ClearScoreRankList ();
		for (int i = 0; i < playerFriendList.Count; i++) {
			PlayerFriend pf = playerFriendList [i];
			// Writes the 1-based rank back into the shared PlayerFriend, and ScoreRankInfo.Refresh
			// uses it for the medal and the label.
			pf.Rank=i+1;
			GameObject go = Instantiate (scoreRankInfo.gameObject,scoreRankInfo.transform.localPosition,scoreRankInfo.transform.localRotation) as GameObject;
			go.transform.parent = grid.transform;
			// Set again after parenting so the clone sits at the template's position relative to
			// the grid rather than in world space.
			go.transform.localPosition = scoreRankInfo.transform.localPosition;
			go.transform.localScale = scoreRankInfo.transform.localScale;
			go.SetActive(true);
			ScoreRankInfo sri = go.GetComponent<ScoreRankInfo>();
			scoreRankList.Add(sri);
			//赋排名信息
			sri.playerFriend = pf;
			Debug.Log(pf.PlayerId + " " + pf.Name);
			sri.Refresh(type);
		}
		//设置reposition
		grid.repositionNow = true;
		grid.Reposition();
		// After the grid lays out its new children, the scroll view goes back to its start and the
		// panel is refreshed.
		scrollView.SetDragAmount(0f,0f,false);
		scrollView.panel.Refresh();
		scrollView.ResetPosition();
	}
}
