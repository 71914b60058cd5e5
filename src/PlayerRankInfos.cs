/*
 * Holds the regular and sports-meet friend lists, created up front and exposed get-only, so they
 * are never null; callers fill them through the returned references.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRankInfos
{
    private List<PlayerFriend> playerFriendList = new List<PlayerFriend>();
    private List<PlayerFriend> sportFriendList = new List<PlayerFriend>();

    public List<PlayerFriend> PlayerFriendList
    {
        get { return playerFriendList; }
    }

    public List<PlayerFriend> SportFriendList
    {
        get { return sportFriendList; }
    }
}
