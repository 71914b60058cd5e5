using UnityEngine;

/// <summary>
/// A row of the shop's list (ItemInfoMgr): one goods, its name and price. Its buy button hands
/// the goods to what buys it: goods with a pay code to the scene's PlatformPay, gift packs to the
/// SureBuyDialog, the rest to the player's PlayerDAO.BuyGoods, whose grant the BonusDialog shows;
/// when the player has too little, the gold shop opens and nothing is taken.
/// </summary>
public class ItemInfo : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel priceLabel;
    private Goods goods;

    public void SetGoods(Goods goods)
    {
        this.goods = goods;
        nameLabel.text = goods.Name;
        priceLabel.text = goods.Price.ToString();
    }

    public void Buy()
    {
        if (!string.IsNullOrEmpty(goods.PayCode))
        {
            GameObject.Find("PlatformPay").GetComponent<PlatformPay>().Pay(goods);
            return;
        }
        Transform shop = GameObject.Find("/UIRoot/Camera/Panel/CenterAnchor").transform.Find("Shop");
        if (ResourcesMgr.Instance.GetItemGiftByItemId(goods.ItemId) != null)
        {
            SureBuyDialog sureBuyDialog = shop.Find("SureBuyDialog").GetComponent<SureBuyDialog>();
            sureBuyDialog.gameObject.SetActive(true);
            sureBuyDialog.SetUp(goods.Id);
            return;
        }
        Player player = Player.Instance;
        try
        {
            GetBonusDialog().Open(player.GetPlayerDao().BuyGoods(player, goods));
        }
        catch (ResponseException)
        {
            shop.Find("GoldShop").GetComponent<GoldShop>().Open();
        }
    }

    protected virtual BonusDialog GetBonusDialog()
    {
        return GameObject.Find("PlatformPay").transform.Find("BonusDialog").GetComponent<BonusDialog>();
    }
}
