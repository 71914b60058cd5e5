using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Runs the commands of the HTTP servers: each call gets the next command order, its parameters
/// become the JSON request HttpClient posts, with the player's id and the session, and its
/// callbacks get the order. A player who is not authed (or not logined) is first signed in with
/// AUTH (then LOGIN), as after the replies 1006, 1012 and 1014, and the command follows.
/// </summary>
public class CommandExecutor
{
    public delegate void SuccCallback(int cmdOrder);

    public delegate void FailCallback(int cmdOrder);

    public delegate void ErrorCallback(int cmdOrder);

    private static int cmdOrderSeed;

    /// <summary>The token of the last AUTH, which LOGIN sends.</summary>
    private static string token;

    /// <summary>The session of the last LOGIN, which every other command sends.</summary>
    private static string session;

    public static int Execute(string cmd, object param, SuccCallback succCallback, FailCallback failCallback, ErrorCallback errorCallback)
    {
        return Execute(cmd, param, ++cmdOrderSeed, succCallback, failCallback, errorCallback);
    }

    /// <summary>
    /// The reply's fields of the command with this order; only while its success callback runs.
    /// </summary>
    public static Dictionary<string, object> GetExecuteSuccData(string cmd, int cmdOrder)
    {
        return HttpClient.INSTANCE.GetResponseData(cmd, cmdOrder);
    }

    private static int Execute(string cmd, object param, int cmdOrder, SuccCallback succCallback, FailCallback failCallback, ErrorCallback errorCallback)
    {
        Player player = Player.Instance;
        bool isAuth = cmd.Equals(CommandConstants.AUTH);
        bool isLogin = cmd.Equals(CommandConstants.LOGIN);
        if (!isAuth && !player.IsAuthed)
        {
            return SignIn(CommandConstants.AUTH, cmd, param, cmdOrder, succCallback, failCallback, errorCallback);
        }
        if (!isAuth && !isLogin && !player.IsLogined)
        {
            return SignIn(CommandConstants.LOGIN, cmd, param, cmdOrder, succCallback, failCallback, errorCallback);
        }

        Map<string, object> request = new Map<string, object>();
        IDictionary paramDic = param as IDictionary;
        if (paramDic != null)
        {
            foreach (DictionaryEntry entry in paramDic)
            {
                request.Put(entry.Key + "", entry.Value);
            }
        }
        request.Put("cmd", cmd);
        request.Put("playerId", player.Id);
        if (isLogin)
        {
            request.Put("token", token);
        }
        else if (!isAuth)
        {
            request.Put("session", session);
        }
        byte[] postData = Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(request));

        // The player waits for the sign-in: the net loading spinner shows if it is slow.
        bool isShowLoad = isAuth || isLogin;
        if (isShowLoad)
        {
            try
            {
                Messenger<string, int>.Broadcast("NetLoadingOpen", cmd, cmdOrder);
            }
            catch (BroadcastException)
            {
            }
        }
        return HttpClient.INSTANCE.Post(cmd, postData, param, cmdOrder, succCallback, failCallback, errorCallback, isShowLoad);
    }

    /// <summary>
    /// Runs the sign-in step (AUTH or LOGIN), keeps its token or session, then runs the command
    /// with its own order; a failed step reaches the command's callbacks.
    /// </summary>
    private static int SignIn(string step, string cmd, object param, int cmdOrder, SuccCallback succCallback, FailCallback failCallback, ErrorCallback errorCallback)
    {
        Execute(step, new Map<string, object>(), ++cmdOrderSeed, delegate(int stepOrder)
        {
            Dictionary<string, object> data = GetExecuteSuccData(step, stepOrder);
            if (step.Equals(CommandConstants.AUTH))
            {
                token = data["token"] + "";
                Player.Instance.IsAuthed = true;
            }
            else
            {
                session = data["session"] + "";
                Player.Instance.IsLogined = true;
            }
            Execute(cmd, param, cmdOrder, succCallback, failCallback, errorCallback);
        }, delegate(int stepOrder)
        {
            if (failCallback != null)
            {
                failCallback(cmdOrder);
            }
        }, delegate(int stepOrder)
        {
            if (errorCallback != null)
            {
                errorCallback(cmdOrder);
            }
        });
        return cmdOrder;
    }
}
