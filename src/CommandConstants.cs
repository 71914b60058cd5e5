/// <summary>
/// The names of the commands CommandExecutor posts to the servers.
/// </summary>
public class CommandConstants
{
    /// <summary>Signs the player in on the auth server; the reply gives the token LOGIN needs.</summary>
    public static string AUTH = "auth";

    /// <summary>Opens a session on the game server with the token; the reply gives the session.</summary>
    public static string LOGIN = "login";

    /// <summary>Sent every 30 s; the reply tells of the free lottery, the task, the daily login and the mails.</summary>
    public static string HEARTBEAT = "heartbeat";

    /// <summary>Uploads lines of the client's log (param "log").</summary>
    public static string LOGNEW = "lognew";
}
