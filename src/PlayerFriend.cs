/// <summary>
/// 玩家玩家好友
/// </summary>


using System;

/// <summary>
/// Mutable record for one friend as shown in friend and ranking lists; every property except
/// LiveSendStatus reads and writes its field directly.
/// </summary>
public class PlayerFriend
{

    /// <summary>
    /// Has no doc comment; like the other counters it is stored and returned unchanged.
    /// </summary>
    private int star;

    /// <summary>
    /// 玩家当前关卡
    /// </summary>
    private int stage;

    /// <summary>
    /// 玩家ID
    /// </summary>
    private string playerId;

    /// <summary>
    /// 玩家名
    /// </summary>
    private string name;

    /// <summary>
    /// 玩家头像
    /// </summary>
    private string headImg;

    /// <summary>
    /// 玩家当前排名
    /// </summary>
    private int rank;

    /// <summary>
    /// 玩家当前运动会排名
    /// </summary>
    private int score;

    /// <summary>
    /// 当前炮台ID
    /// </summary>
    private int cannonId;

    /// <summary>
    /// 当前炮炮等级
    /// </summary>
    private int cannonLevel;


    /// <summary>
    /// 上周积分
    /// </summary>
    private int lastWeekScore;

    /// <summary>
    /// 当日积分
    /// </summary>
    private int dailyScore;

    /// <summary>
    /// 玩家是否已经被赠送体力(0:可赠送;1:已赠送)
    /// </summary>
    private int liveSendStatus;

    /// <summary>
    /// 上一次赠送体力时当日积分
    /// </summary>
    private int lastDailyScore;

    /// <summary>
    /// 赠送体力的时间
    /// </summary>
    private DateTime sendTime;

    /// <summary>
    /// Leaves the ints at 0, the strings null and sendTime at DateTime.MinValue until callers set
    /// them.
    /// </summary>
    public PlayerFriend()
    {

    }


    public int Star
    {
        get { return star; }
        set { star = value; }
    }

    public int Stage
    {
        get { return stage; }
        set { stage = value; }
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

    public int Score
    {
        get { return score; }
        set { score = value; }
    }

    public int LastWeekScore
    {
        get { return lastWeekScore; }
        set { lastWeekScore = value; }
    }

    public int CannonId
    {
        get { return cannonId; }
        set { cannonId = value; }
    }

    public int CannonLevel
    {
        get { return cannonLevel; }
        set { cannonLevel = value; }
    }

    /// <summary>
    /// Reading has a side effect: a stored 0 is changed to 1 and kept, so the getter never returns
    /// 0, while any other value is returned as stored. For example, setting 0 and then reading
    /// yields 1, and setting 2 and then reading yields 2.
    /// </summary>
    public int LiveSendStatus
    {
        get
        {
            if (liveSendStatus == 0)
            {
                liveSendStatus = 1;
            }

            return liveSendStatus;
        }
        set { liveSendStatus = value; }
    }

    public int Rank
    {
        get { return rank; }
        set { rank = value; }
    }

    /// <summary>
    /// SendTime and LastDailyScore are plain storage; nothing in this class compares them with
    /// DailyScore or with the current time.
    /// </summary>
    public DateTime SendTime
    {
        get { return sendTime; }
        set { sendTime = value; }
    }

    public int DailyScore
    {
        get { return dailyScore; }
        set { dailyScore = value; }
    }

    public int LastDailyScore
    {
        get { return lastDailyScore; }
        set { lastDailyScore = value; }
    }
}
