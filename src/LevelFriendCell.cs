/*
 * Fills a compact friend ranking row from a PlayerFriend: cannon icon, medal or place number, name
 * and score. Child widgets are looked up once, and Refresh calls Start itself so it also works on
 * a cell that has not started yet.
 */
using UnityEngine;
/// <summary>
/// 用于好友排行列表上
/// </summary>

public class LevelFriendCell : Cell
{
	private UISprite medalSpr;
	private UISprite headSpr;
	private UILabel nameLabel;
	private UILabel scoreLabel;
	private UILabel placeLabel;
	private bool isInited = false;

	void Start()
	{
		if (!isInited) 
		{
			medalSpr = this.transform.Find("Medal").GetComponent<UISprite>();
			headSpr = this.transform.Find("Head").GetComponent<UISprite>();
			nameLabel = this.transform.Find("NameLabel").GetComponent<UILabel>();
			scoreLabel = this.transform.Find("ScoreLabel").GetComponent<UILabel>();
			placeLabel = this.transform.Find("PlaceLabel").GetComponent<UILabel>();

			isInited = true;
		}
	}
	
	public override void Refresh (object obj)
	{
		if (!isInited) 
		{
			Start();
		}

		PlayerFriend friend = (PlayerFriend)obj;


		headSpr.spriteName = "btn_cannon_" + friend.CannonId;

		placeLabel.text = friend.Rank.ToString();
		// Rank 1 gives sprite rank1 at 43×33 with an empty place label. Ranks of 4 and above keep
		// the number on a 25×25 background.
		if(friend.Rank < 4)
		{
			medalSpr.spriteName = "rank"+friend.Rank;
			medalSpr.width = 43;
			medalSpr.height = 33;
			placeLabel.text = string.Empty;
		}
		else
		{
			medalSpr.spriteName = "数字底";
			medalSpr.width = 25;
			medalSpr.height = 25;
		}

		nameLabel.text = friend.Name;
		// Only the player's own row gets the NGUI colour tag on both its name and its score.
		if(friend.PlayerId == Player.Instance.Id)
		{
			nameLabel.text = "[f3f230]"+"我";
			scoreLabel.text = "[f3f230]"+friend.Score.ToString();
		}
		else
		{
			scoreLabel.text = friend.Score.ToString();
		}

	}
}
