/*
 * Carries one page of friend data for two lists, regular friends and sports-meet friends, each
 * with its own current page number and total page count. All six values are plain settable storage
 * with no validation, so nothing here keeps a page number within its total or ties a list's length
 * to a page size.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家分页获取好友信息
/// </summary>
public class PlayerFriendsInfo
{

    /// <summary>
    /// 好用列表
    /// </summary>
    private IList<PlayerFriend> playerFriendList;

    /// <summary>
    /// 运动会好友列表
    /// </summary>
    private IList<PlayerFriend> sportFriendList;

    /// <summary>
    /// 好友列表总页数
    /// </summary>
    private int playerFriendTotalPage;

    /// <summary>
    /// 好友列表当前页数
    /// </summary>
    private int playerFriendPageNum;

    /// <summary>
    /// 运动会好友列表总页数
    /// </summary>
    private int sportFriendTotalPage;
    /// <summary>
    /// 运动会好友列表当前页数
    /// </summary>
    private int sportFriendPageNum;

    /// <summary>
    /// Not initialized, so both lists stay null until they are assigned.
    /// </summary>
    public IList<PlayerFriend> PlayerFriendList
    {
        get { return playerFriendList; }
        set { playerFriendList = value; }
    }

    public IList<PlayerFriend> SportFriendList
    {
        get { return sportFriendList; }
        set { sportFriendList = value; }
    }

    public int PlayerFriendTotalPage
    {
        get { return playerFriendTotalPage; }
        set { playerFriendTotalPage = value; }
    }

    public int PlayerFriendPageNum
    {
        get { return playerFriendPageNum; }
        set { playerFriendPageNum = value; }
    }

    public int SportFriendTotalPage
    {
        get { return sportFriendTotalPage; }
        set { sportFriendTotalPage = value; }
    }

    public int SportFriendPageNum
    {
        get { return sportFriendPageNum; }
        set { sportFriendPageNum = value; }
    }
}
