using UnityEngine;

/// <summary>
/// The gold shop ("/UIRoot/Camera/Panel/CenterAnchor/Shop/GoldShop"), opened when the player has
/// too little to buy: its list is the GoldItemMgr. A platform purchase of diamonds closes it
/// (GoldShopCloseAll, MoneyShopClose), closing every gold list (GoldItemMgrClose).
/// </summary>
public class GoldShop : MonoBehaviour
{
    public GoldItemMgr goldItemMgr;

    void Start()
    {
        Messenger.AddListener("GoldShopCloseAll", CloseAll);
        Messenger.AddListener("MoneyShopClose", CloseAll);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GoldShopCloseAll", CloseAll);
        Messenger.RemoveListener("MoneyShopClose", CloseAll);
    }

    public void Open()
    {
        goldItemMgr.Open();
    }

    /// <summary>
    /// A list that never opened has no listener yet, and nothing to close.
    /// </summary>
    public void CloseAll()
    {
        if (goldItemMgr.gameObject.activeSelf)
            Messenger.Broadcast("GoldItemMgrClose");
    }
}
