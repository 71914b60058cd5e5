using UnityEngine;

public class WeekRankRewardModuleScript : BaseModuleScript {
	
	private Vector3 initPosition;
	/// <summary>
	/// 进行设置
	/// </summary>
	public GoldInfosScript goldInfo;
	public DiamondInfosScript diamondInfo;
	public ScoreRankInfoMgr scoreRankInfoMgr;
	
	// Use this for initialization
	void Start () {
		// The scene position is captured here so Close can restore it.
		initPosition = transform.localPosition;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// 打开周排行排列领奖页面
	/// </summary>
	public override void Open(){
		// 强行重置位置，防止拖动模态框改变了位置不能显示的问题
		transform.localPosition = Vector3.zero;
		// Gold and diamond info are hidden while this is open. They are shown and refreshed again
		// in Close.
		goldInfo.gameObject.SetActive(false);
		diamondInfo.gameObject.SetActive(false);
		//激活游戏物体
		gameObject.SetActive(true);
		// Refresh() lists the ranking only once per run because of isShowed.
		scoreRankInfoMgr.Refresh();
	}
	
	/// <summary>
	/// 关闭
	/// </summary>
	public override void Close(){
		//恢复状态信息
		transform.localPosition = initPosition;
		goldInfo.gameObject.SetActive(true);
		diamondInfo.gameObject.SetActive(true);
		gameObject.SetActive(false);
		goldInfo.Refresh();
		diamondInfo.Refresh();
	}
}
