using System.Collections.Generic;

/// <summary>
/// 每日登录奖励: the reward of one day of the login week.
/// </summary>
public class DailyLogin
{
    private Dictionary<int, int> itemDic = new Dictionary<int, int>();

    /// <summary>
    /// The day, from 0.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Reward: item id to amount.
    /// </summary>
    public Dictionary<int, int> ItemDic
    {
        get { return itemDic; }
    }
}
