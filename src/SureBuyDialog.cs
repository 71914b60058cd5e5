/*
 * A purchase confirmation popup for a pack of goods. SetUp stores the goods id, fills the labels
 * from that goods and its item gift, and slides the panel in. BuyPack buys the stored goods for
 * the player and opens the bonus dialog with the result. If the purchase throws ResponseException,
 * it opens the gold shop instead. SetUp must run before BuyPack, because both read myGoodsId.
 */
using UnityEngine;
using System.Collections.Generic;

public class SureBuyDialog : MonoBehaviour {
    public UISprite boxSpr;
	public UILabel nameLabel;
	public UILabel itemLabel;
	public UILabel oriPriceLabel;
	public UILabel priceLabel;
	public TweenPosition mTween;

	BonusDialog bonus;
	GoldShop goldItemMgr;
	int myGoodsId;

	void Awake() {
		// Both components are found by fixed scene paths, so those objects must exist when this
		// wakes.
		bonus = GameObject.Find("PlatformPay").transform.Find("BonusDialog").GetComponent<BonusDialog>();
		goldItemMgr = GameObject.Find("/UIRoot/Camera/Panel/CenterAnchor")
											.transform.Find("Shop/GoldShop").GetComponent<GoldShop>();
	}

	public void SetUp(int goodsId) {
		myGoodsId = goodsId;
		boxSpr.spriteName = goodsId.ToString();
		
		Goods goods = ResourcesMgr.Instance.GetGoods(myGoodsId);
		
		nameLabel.text = goods.Name;
		
		var itemGift = ResourcesMgr.Instance.GetItemGiftByItemId(goods.ItemId);
		Dictionary<Item, int> itemDic = itemGift.ItemDic;
		string str = string.Empty;
		foreach (KeyValuePair<Item, int> kv in itemDic) {
			str += kv.Key.Name + "x" + kv.Value.ToString();
			str += "  ";
		}
		// This drops the trailing two-space separator, so "Ax2  Bx1  " becomes "Ax2  Bx1".
		if (str.Length >= 2)
			str = str.Substring(0, str.Length - 2);
		itemLabel.text = str;
		priceLabel.text = goods.Price.ToString();
		// Only ids 55, 56 and 57 set the original price; any other id leaves the label unchanged.
		switch (goodsId)
		{
		case 55:
			oriPriceLabel.text = "82";
			break;
		case 56:
			oriPriceLabel.text = "160";
			break;
		case 57:
			oriPriceLabel.text = "270";
			break;
		}
		
		mTween.Play();
	}

	public void BuyPack() {
		Goods goods = ResourcesMgr.Instance.GetGoods(myGoodsId);
		Player player = Player.Instance;
        try
        {
		    PlayerDAO pDao = player.GetPlayerDao();
            Dictionary<int, int> _dic = pDao.BuyGoods(player, goods);
            bonus.Open(_dic);

			SoundMgr.Instance.PlaySound("购买按钮", false);
			Player.Instance.needRefreshDiamond = true;

            OnClose();
        }
        catch (ResponseException)
        {
            goldItemMgr.Open();
        }
	}
	
	public void OnClose() {
		mTween.Play(false);

		// The 0.3 second delay lets the closing tween play before the object is disabled.
		Invoke("ActiveFalse", 0.3f);
	}
	public void ActiveFalse() {
		gameObject.SetActive(false);
	}

	void Update () {
	
	}
}
