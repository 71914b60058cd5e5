/// <summary>
/// The servers the game keeps a TCP connection to, one NetworkCommunication each.
/// </summary>
public enum SERVER
{
    GAME
}
