/*
 * Stores an item's id and amount only as strings passed through Coder.Encoder. Every read decodes
 * them with Coder.Decoder and parses the result back to int, and every write encodes them again.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 玩家道具实体类
/// </summary>
public class PlayerItem
{

    /// <summary>
    /// 道具ID
    /// </summary>
    private string itemId;

    /// <summary>
    /// 道具数量
    /// </summary>
    private string amount;

    public PlayerItem(int itemId, int amount)
    {
        this.itemId = Coder.Encoder(itemId + string.Empty);
        this.amount = Coder.Encoder(amount + string.Empty);
    }

    public int ItemId
    {
        // int.Parse throws if the decoded text isn't a plain integer.
        get { return int.Parse(Coder.Decoder(itemId)); }
        set { this.itemId = Coder.Encoder(value + string.Empty); }
    }

    public int Amount
    {
        get { return int.Parse(Coder.Decoder(amount)); }
        set { this.amount = Coder.Encoder(value + string.Empty); }
    }

    /// <summary>
    /// Reads through the properties, so id 1001 with amount 3 gives {"itemId":1001,"amount":3}.
    /// </summary>
    public string ToJsonString()
    {
        return "{\"itemId\":" + this.ItemId + ",\"amount\":" + this.Amount + "}";
    }

    public Map<string, int> ToJsonMap() {
        Map<string, int> map = new Map<string, int>();
        map.Put("itemId", ItemId);
        map.Put("amount", Amount);

        return map;
    }
}
