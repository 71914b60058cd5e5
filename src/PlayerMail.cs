using System;

/// <summary>
/// 发送邮件Entity
/// </summary>
public class PlayerMail
{
    /// <summary>
    /// 用于前台显示的ID，历史Id
    /// </summary>
    private int id;

    /// <summary>
    /// 邮件类型
    /// 0：系统
    /// 1：玩家赠送体力
    /// 2：别人加了你的好友
    /// 3：玩家发送挑战邮件
    /// 4：玩家发送挑战成功邮件
    /// 5：玩家发送挑战失败邮件
    /// </summary>
    private int type;

    /// <summary>
    /// 发送时间
    /// </summary>
    private DateTime time;

    /// <summary>
    /// 发送玩家ID
    /// </summary>
    private string fromPlayerId;

    /// <summary>
    /// 体力ID
    /// </summary>
    private int itemId;

    /// <summary>
    /// 体力数量
    /// </summary>
    private int amount;

    /// <summary>
    /// 发送玩家昵称
    /// </summary>
    private string name;

    /// <summary>
    /// Mail record. Type selects the meaning: 0 system, 1 stamina gift, 2 friend added, 3 to 5
    /// challenge mails.
    /// </summary>
    public PlayerMail()
    {

    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// Values outside 0 to 5 are not rejected here.
    /// </summary>
    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    /// <summary>
    /// Unset time reads as DateTime.MinValue.
    /// </summary>
    public DateTime Time
    {
        get { return time; }
        set { time = value; }
    }

    public string FromPlayerId
    {
        get { return fromPlayerId; }
        set { fromPlayerId = value; }
    }

    /// <summary>
    /// 获得道具ID
    /// </summary>
    public int ItemId
    {
        get { return itemId; }
        set { itemId = value; }
    }

    /// <summary>
    /// 发送道具数量, type=1时为体力, 2时为0
    /// </summary>
    public int Amount
    {
        get { return amount; }
        set { amount = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }
}
