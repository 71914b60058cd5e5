using System.Collections.Generic;

/// <summary>
/// 星星奖励: a star-bonus tier, claimable at Amount stars.
/// </summary>
public class Star
{
    private Dictionary<int, int> itemDic = new Dictionary<int, int>();

    public int Amount { get; set; }

    /// <summary>
    /// Reward: item id to amount.
    /// </summary>
    public Dictionary<int, int> ItemDic
    {
        get { return itemDic; }
    }
}
