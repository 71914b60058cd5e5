/*
 * Simulates a purchase in the editor by granting the goods at once, with no store call, and by
 * sending broadcasts like those of BasePlatformPay.PaySucc. Unlike PaySucc, the checks for ids
 * 51–53 and 4 sit in the same else-if chain as the item-type checks, so those goods skip the
 * item-type broadcasts. The revive branch also does not return early.
 */
using UnityEngine;

public class EditorPlatformPay : BasePlatformPay {

	public void Start () {
		base.Start ();
	}

	public override void Pay(Goods goods) {
		Player player = Player.Instance;

		// Starts empty rather than null, so CannonLevelUp goods still reach the bonus dialog, with
		// an empty dictionary.
		System.Collections.Generic.Dictionary<int, int> list = new System.Collections.Generic.Dictionary<int, int>();
		if (goods.ItemType != ItemType.CannonLevelUp) {
			list = player.GetPlayerDao ().BuyGoods (player, goods);
		}

		if(goods.Id == 78 || goods.Id == 79 || goods.Id == 80 || goods.Id == 81 || goods.Id == 82 || goods.Id == 83){
			Messenger.Broadcast("FullLevel");
		}

		if(goods.Id == 51 || goods.Id == 52 || goods.Id == 53){
			Messenger.Broadcast("RefreshText");
		}else if(goods.Id==4){
			Messenger.Broadcast("MoneyShopClose");
		} else if (goods.ItemType == ItemType.Diamond) {
			// 刷新钻石数量(道具商店出现)
			Messenger.Broadcast ("GoldShopCloseAll");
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
			}
		}else if (goods.Id == 64) {
			Messenger.Broadcast("StarGiftDialogClose");
		}else if(goods.Id == 63){
			Messenger.Broadcast("LuckyGiftDialogClose");
		}

		// Unlike PaySucc, this does not check list for null. The dialog opens in the main scene
		// for every purchase.
		if (GetBonusDialog() != null && Application.loadedLevelName.ToLower().Equals("mainscene")) {
			GetBonusDialog().Open (list);
		}
	}

}
