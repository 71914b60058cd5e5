/*
 * Handles what happens after a platform payment. PaySucc and PayCancel find the Goods whose
 * PayCode matches and broadcast Messenger events chosen by goods id or item type, so open shop and
 * gift dialogs can react. Start keeps the first instance alive across scene loads and caches its
 * BonusDialog child, and later copies destroy themselves. Subclasses supply Pay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BasePlatformPay : PlatformPay {

	private BonusDialog dialog;
	/// <summary>
	/// Static, so it is shared by every subclass and only one pay object survives.
	/// </summary>
	private static bool isStarted = false;
	
	public void Start () {
		if (!isStarted) {

			DontDestroyOnLoad (this.gameObject);
			// Requires a child object named BonusDialog.
			dialog = transform.Find ("BonusDialog").GetComponent<BonusDialog> ();
			isStarted = true;
		} else {
			Destroy (this.gameObject);
		}
	}

	public override void PaySucc (String payCode) {
		Player player = Player.Instance;

		Dictionary<int, int> list = null;
		Goods goods = null;

		foreach (Goods goodsOne in ResourcesMgr.Instance.GoodsList) {
			if (payCode.Equals (goodsOne.PayCode)) {
				goods = goodsOne;
				// CannonLevelUp goods skip BuyGoods, so list stays null and no bonus dialog opens.
				if (goodsOne.ItemType != ItemType.CannonLevelUp) {
					list = player.GetPlayerDao ().BuyGoods (player, goods);
				}
				break;
			}
		}

		if(goods.Id == 51 || goods.Id == 52 || goods.Id == 53){
			Messenger.Broadcast("RefreshText");
		}

		if(goods.Id==4){
			Messenger.Broadcast("MoneyShopClose");
		}

		if(goods.Id==78 || goods.Id==79 || goods.Id==80 || goods.Id==81 || goods.Id==82 || goods.Id==83){
			Messenger.Broadcast("FullLevel");
		}

		if (goods.ItemType == ItemType.Diamond) {
			// 刷新钻石数量(道具商店出现)
			Messenger.Broadcast ("GoldShopCloseAll");
			// Any exception from PurchaseSuccess handling is swallowed so the bonus step below
			// still runs.
			try {
				Messenger.Broadcast ("PurchaseSuccess");
			} catch {
				
			}
		} else if (goods.ItemType == ItemType.Cannon) {
			player.CurCannonId = ResourcesMgr.Instance.GetItem(goods.ItemId).CannonId;
            Messenger.Broadcast("RefreshRoleShop");
        }else if(goods.Id == 44 || goods.Id == 84){
			Messenger.Broadcast("BuyGiftDialogClose");
		}else if (goods.ItemType == ItemType.Skill) {
			Item item = ResourcesMgr.Instance.GetItem(goods.ItemId);
			// 购买复活道具
			if (item.SkillId == 17) {
				Messenger.Broadcast ("ReLife");
				// Buying the revive skill returns here, so no bonus dialog is shown.
				return;
			}
		}else if (goods.Id == 64) {
			Messenger.Broadcast("StarGiftDialogClose");
		}else if(goods.Id == 63){
			Messenger.Broadcast("LuckyGiftDialogClose");
		}

		// The bonus dialog opens only in the main scene and only when BuyGoods returned a
		// dictionary.
		if (list != null && dialog != null && Application.loadedLevelName.ToLower().Equals("mainscene")) {
			dialog.Open (list);
		}
	}

	/// <summary>
	/// Does nothing, so a failed payment changes no state.
	/// </summary>
	public override void PayFail (String payCode) {

	}

	public override void PayCancel (String payCode) {
		Goods goods = null;

		foreach (Goods goodsOne in ResourcesMgr.Instance.GoodsList) {
			if (payCode.Equals (goodsOne.PayCode)) {
				goods = goodsOne;
				break;
			}
		}

		// Of all goods, only id 33 reacts to a cancel, by broadcasting TimeContinue.
		if(goods.Id == 33){
			Messenger.Broadcast("TimeContinue");
		}
	}

	public BonusDialog GetBonusDialog () {
		return dialog;
	}

}
