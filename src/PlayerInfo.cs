/*
 * Profile snapshot for one player: identity, level, best score, medal counts, the selected cannon
 * and the cannons owned. The cannon list is created with the object, so a new instance has an
 * empty list rather than null. The list grows only through AddPlayerCannon or through the list
 * reference that PlayerCannonList hands out.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家个人信息
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    private string playerId;

    /// <summary>
    /// 玩家名
    /// </summary>
    private string name;


    private int level;

    /// <summary>
    /// 玩家头像
    /// </summary>
    private string headImg;

    /// <summary>
    /// 最高记录
    /// </summary>
    private int maxScore;
    /// <summary>
    /// 黄金奖牌
    /// </summary>
    private int goldMedal;
    /// <summary>
    /// 银奖牌
    /// </summary>
    private int silverMedal;
    /// <summary>
    /// 铜奖牌
    /// </summary>
    private int cuMedal;

    /// <summary>
    /// 当前炮台ID
    /// </summary>
    private int curCannonId;

    /// <summary>
    /// 玩家炮台集合
    /// </summary>
    private List<PlayerCannon> playerCannonList = new List<PlayerCannon>();

    /// <summary>
    /// Set by callers; nothing in this class derives it.
    /// </summary>
    private bool isFriend;

    public PlayerInfo() { }

    public int MaxScore
    {
        get { return maxScore; }
        set { maxScore = value; }
    }

    public int GoldMedal
    {
        get { return goldMedal; }
        set { goldMedal = value; }
    }

    public int SilverMedal
    {
        get { return silverMedal; }
        set { silverMedal = value; }
    }

    public int CuMedal
    {
        get { return cuMedal; }
        set { cuMedal = value; }
    }

    public int CurCannonId
    {
        get { return curCannonId; }
        set { curCannonId = value; }
    }

    public string PlayerId
    {
        get { return playerId; }
        set { playerId = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string HeadImg
    {
        get { return headImg; }
        set { headImg = value; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// Get-only, so the list object can't be replaced, but callers receive the same list and can
    /// add or remove cannons on it directly.
    /// </summary>
    public List<PlayerCannon> PlayerCannonList
    {
        get { return playerCannonList; }
    }

    public bool IsFriend
    {
        get { return isFriend; }
        set { isFriend = value; }
    }

    /// <summary>
    /// Appends without checking for a duplicate cannon or for consistency with CurCannonId.
    /// </summary>
    public void AddPlayerCannon(PlayerCannon playerCannon)
    {
        playerCannonList.Add(playerCannon);
    }
}
