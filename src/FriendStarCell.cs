/*
 * A ranking row cell that looks up its child widgets once and fills them from a PlayerFriend in
 * Refresh. Refresh calls Start itself when the cell is not set up yet, so it works before Unity's
 * Start runs. Ticking the check mark adds this row's player id to the shared
 * FriendPanel.delFriendsList, and unticking removes it. The OnDelFriendsButton message shows or
 * hides the check button on every row except the player's own.
 */
using UnityEngine;
/// <summary>
/// 创建时间：2015/02/22
/// cell类名：FriendStarCell
/// 用于关卡页面中的排行榜列表、关卡通关奖励页的玩家列表
/// </summary>
public class FriendStarCell : Cell
{
	private UISprite medalSpr;
	private UISprite headSpr;
	private UISprite frameSpr;//因为我的名字需要变为特殊字体
	private string frameName;
	private UILabel nameLabel;
	private UILabel stageLabel;
	private UILabel starLabel;
	private UILabel placeLabel;
	private bool isInited = false;
	private string playerID;
	private GameObject checkButton;
	private GameObject checkMark;

	void Start()
	{
		if (!isInited) 
		{
			//初始化各组件
			medalSpr = this.transform.Find("Medal").GetComponent<UISprite>();
			headSpr = this.transform.Find("Head").GetComponent<UISprite>();
			frameSpr = this.transform.Find ("Frame").GetComponent<UISprite>();
			frameName = frameSpr.spriteName;
			nameLabel = this.transform.Find("NameLabel").GetComponent<UILabel>();
			stageLabel = this.transform.Find("StageLabel").GetComponent<UILabel>();
			starLabel = this.transform.Find("StarLabel").GetComponent<UILabel>();
			placeLabel = this.transform.Find("PlaceLabel").GetComponent<UILabel>();
			checkButton = this.transform.Find("ButtonMark").gameObject;
			checkMark = checkButton.transform.Find("Gou").gameObject;

			checkMark.SetActive(false);
			checkButton.SetActive(false);

			// The listener is added inside the isInited guard, so the extra Start call from
			// Refresh does not register it twice; OnDestroy removes it.
			Messenger<bool>.AddListener("OnDelFriendsButton", OnDelFriendsButton);	

			isInited = true;
		}
	}

	void OnDestroy()
	{
		Messenger<bool>.RemoveListener("OnDelFriendsButton", OnDelFriendsButton);	
	}

	void OnDelFriendsButton(bool _active)
	{
		// The player's own row does not get a check button, so it cannot be marked for deletion.
		if (Player.Instance.Id == playerID)
			return;

		checkButton.SetActive(_active);
	}
	
	void Update() 
	{

	}

	public void OnCheckMark()
	{ 
		if(!checkMark.activeSelf)
		{
			checkMark.SetActive(true);

			if(!FriendPanel.delFriendsList.Contains(playerID))
				FriendPanel.delFriendsList.Add(playerID);
		}
		else
		{
			checkMark.SetActive(false);

			if(FriendPanel.delFriendsList.Contains(playerID))
				FriendPanel.delFriendsList.Remove(playerID);
		}
	}

	public override void Refresh (object obj)
	{
		if (!isInited) 
		{
			Start();
		}

		PlayerFriend friend = (PlayerFriend)obj;

		playerID = friend.PlayerId;

		headSpr.spriteName = "btn_cannon_" + friend.CannonId;

		placeLabel.text = friend.Rank.ToString();

		// Ranks below 4 show a medal with no number (rank 2 gives sprite rank2 at 80×70). Other
		// ranks show the number on a 43×43 background.
		if(friend.Rank < 4)
		{
			medalSpr.spriteName = "rank"+friend.Rank;
			medalSpr.width = 80;
			medalSpr.height = 70;
			placeLabel.text = string.Empty;
		}
		else
		{
			medalSpr.spriteName = "数字底";
			medalSpr.width = 43;
			medalSpr.height = 43;
		}
		
		nameLabel.text = friend.Name;
		// The own row gets a special frame and a fixed name; other players' rows keep the cell's
		// own frame, also when the cell is reused.
		if(friend.PlayerId == Player.Instance.Id)
		{
			frameSpr.spriteName = "黄条";
			nameLabel.text = "我";
		}
		else
		{
			frameSpr.spriteName = frameName;
		}

		stageLabel.text = "第 " + friend.Stage + " 关";
		starLabel.text = friend.Star.ToString();
	}
}
