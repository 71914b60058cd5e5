using System.Collections.Generic;

/// <summary>
/// 礼包: what a gift-pack item holds.
/// </summary>
public class ItemGift
{
    private Dictionary<Item, int> itemDic = new Dictionary<Item, int>();

    public int ItemId { get; set; }

    /// <summary>
    /// Contents: item to amount.
    /// </summary>
    public Dictionary<Item, int> ItemDic
    {
        get { return itemDic; }
    }
}
