using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The friend lists of the main module. Its tabs switch MainModuleScript.friendMode between the
/// sports-meet ranking (by today's score, type 2) and the player's friends (by score, type 1), each
/// list in its own CellMgr. delFriendsList holds the player ids ticked for deletion in the rows.
/// </summary>
public class FriendPanel : MonoBehaviour
{
    public static List<string> delFriendsList = new List<string>();

    public MainModuleScript mainModule;
    public CellMgr sportCellMgr;
    public CellMgr playerCellMgr;

    void OnEnable()
    {
        Show(mainModule.friendMode);
    }

    public void ShowSportFriends()
    {
        Show(FriendMode.SportFriend);
    }

    public void ShowPlayerFriends()
    {
        Show(FriendMode.PlayerFriend);
    }

    private void Show(FriendMode mode)
    {
        bool sport = mode == FriendMode.SportFriend;
        mainModule.friendMode = mode;
        mainModule.sportFriendModeButton.Refresh(sport);
        mainModule.playerFriendModeButton.Refresh(!sport);
        Player player = Player.Instance;
        PlayerFriendsInfo info = player.GetPlayerDao().LoadPlayerFriends(player, sport ? 2 : 1, 1);
        (sport ? playerCellMgr : sportCellMgr).gameObject.SetActive(false);
        CellMgr shown = sport ? sportCellMgr : playerCellMgr;
        shown.gameObject.SetActive(true);
        shown.Refresh(new List<object>(sport ? info.SportFriendList : info.PlayerFriendList));
    }
}
