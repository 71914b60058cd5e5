/// <summary>
/// The list the main module shows: the sports-meet ranking of the friends, or the player's friends.
/// </summary>
public enum FriendMode
{
    SportFriend,
    PlayerFriend
}
