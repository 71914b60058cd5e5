/*
 * Sends game commands to the auth or game server as Unity WWW POSTs run in coroutines, then
 * dispatches the results. A request body is compressed and prefixed with four random bytes; the
 * reply has four bytes stripped, is decompressed, decoded as UTF-8 JSON and stored per command and
 * order number in dataMap. Callbacks run by the reply's ret code, and some codes reset Player
 * login state and re-run the command through CommandExecutor. The stored reply is removed right
 * after the callbacks return, so GetResponseData works only from inside them.
 */
using UnityEngine;
using System;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;

using System.Text;

public class HttpClient : MonoBehaviour
{

    private static HttpClient instance;

    private static readonly object locker = new object();

    public static ServerAddress authServerAddress;

    public static ServerAddress gameServerAddress;

    /// <summary>
    /// Replies are keyed by command, then by order number; an entry lives only while Processor runs
    /// the callbacks.
    /// </summary>
    private Map<String, Map<int, Map<String, object>>> dataMap = new Map<String, Map<int, Map<String, object>>>();

    private Map<String, Map<int, WWW>> wwwCacheMap = new Map<String, Map<int, WWW>>();

    /// <summary>
    /// Keys are cmd + "_" + order, e.g. command "A" with order 7 gives "A_7"; an entry marks a
    /// request whose reply should still be handled.
    /// </summary>
    private Map<String, bool> wwwFlagMap = new Map<string, bool>();

    /// <summary>
    /// A double-checked lock creates the singleton once, and its object survives scene loads.
    /// </summary>
    public static HttpClient INSTANCE
    {
        get
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = CreateSingleton();
                    }
                }
            }
            return instance;
        }
    }

    private static HttpClient CreateSingleton()
    {
        GameObject webObj = new GameObject();
        webObj.name = "HttpClient";
        DontDestroyOnLoad(webObj);
        return webObj.AddComponent<HttpClient>();
    }

    public int Post(String cmd, byte[] postData, object rePostObj, int cmdOrder, CommandExecutor.SuccCallback succCallback, CommandExecutor.FailCallback failCallback, CommandExecutor.ErrorCallback errorCallback)
    {
        return Post(cmd, postData, rePostObj, cmdOrder, succCallback, failCallback, errorCallback, false);
    }

    public int Post(String cmd, byte[] postData, object rePostObj, int cmdOrder, CommandExecutor.SuccCallback succCallback, CommandExecutor.FailCallback failCallback, CommandExecutor.ErrorCallback errorCallback, bool isShowLoad)
    {
        byte[] serverData = ZipUtil.Compress(postData);
        // Only the auth command goes to the auth server; all other commands go to the game server.
        String path = cmd.Equals(CommandConstants.AUTH) ? GetAuthServerURL() : GetGameServerURL();
        WWW www = new WWW(path, EncryptData(serverData));
        return Post(cmd, www, rePostObj, cmdOrder, succCallback, failCallback, errorCallback, isShowLoad);
    }

    public int Post(String cmd, WWW www, object rePostObj, int cmdOrder, CommandExecutor.SuccCallback succCallback, CommandExecutor.FailCallback failCallback, CommandExecutor.ErrorCallback errorCallback, bool isShowLoad)
    {
        StartCoroutine(PostData(cmd, www, rePostObj, cmdOrder, succCallback, failCallback, errorCallback, isShowLoad));
        // Returns at once with the caller's order number; the request and its callbacks complete
        // in later frames.
        return cmdOrder;
    }

    private IEnumerator PostData(string cmd, WWW www, object rePostObj, int cmdOrder, CommandExecutor.SuccCallback succCallback, CommandExecutor.FailCallback failCallback, CommandExecutor.ErrorCallback errorCallback, bool isShowLoad)
    {
        // Registering the WWW and its flag before yielding lets DisposeExecutingWWW find and
        // cancel the request while it is in flight.
        Put(cmd, cmdOrder, www);
        wwwFlagMap.Put(cmd + "_" + cmdOrder, true);
        yield return www;
        Processor(cmd, www, rePostObj, cmdOrder, succCallback, failCallback, errorCallback, isShowLoad);
    }

    private IEnumerator NewPostData(System.Object paramMap)
    {
        // Reads its arguments from a map keyed by parameter name, and a wrongly typed entry throws
        // InvalidCastException. Unlike PostData, it does not record the WWW in wwwCacheMap, so
        // DisposeExecutingWWW cannot reach it.
        Map<string, object> map = (Map<string, object>)paramMap;
        String cmd = (string)map.Get("cmd");
        WWW www = (WWW)map.Get("www");
        object rePostObj = map.Get("rePostObj");
        int cmdOrder = (int)map.Get("cmdOrder");
        CommandExecutor.SuccCallback succCallback = (CommandExecutor.SuccCallback)map.Get("succCallback");
        CommandExecutor.FailCallback failCallback = (CommandExecutor.FailCallback)map.Get("failCallback");
        CommandExecutor.ErrorCallback errorCallback = (CommandExecutor.ErrorCallback)map.Get("errorCallback");
        bool isShowLoad = (bool)map.Get("isShowLoad");
        wwwFlagMap.Put(cmd + "_" + cmdOrder, true);
        yield return www;
        Processor(cmd, www, rePostObj, cmdOrder, succCallback, failCallback, errorCallback, isShowLoad);
    }

    private void Processor(string cmd, WWW www, object rePostObj, int cmdOrder, CommandExecutor.SuccCallback succCallback, CommandExecutor.FailCallback failCallback, CommandExecutor.ErrorCallback errorCallback, bool isShowLoad)
    {

        // Returns without any callbacks unless the flag for this request reads true;
        // DisposeExecutingWWW removes that flag.
        if (!this.GetWWWFlag(cmd, cmdOrder))
        {
            return;
        }

        if (isShowLoad)
        {
            // Any exception from the loading-close broadcast is swallowed so the reply is still
            // processed.
            try
            {
                Messenger.Broadcast("NetLoadingClose");
            }
            catch
            {

            }
        }
        if (www.error == null)
        {
            byte[] recv = www.bytes;
            // Undoes the send path in reverse order: strip the four prefix bytes, then decompress.
            byte[] data = ZipUtil.Decompress(DencryptData(recv));

            String utf8ServerData = System.Text.Encoding.UTF8.GetString(data);

            Debugger.Log("response json: " + utf8ServerData);

            Dictionary<string, object> returnDict = MiniJSON.Json.Deserialize(utf8ServerData) as Dictionary<string, object>;

            // Stored before the callbacks run so they can read it through GetResponseData; the
            // Remove call below deletes it afterwards.
            Put(cmd, cmdOrder, returnDict);

            Player player = Player.Instance;
            // Concatenating with "" turns whatever type MiniJSON gave for ret, number or string,
            // into text for int.Parse; a missing ret key throws.
            int retCode = int.Parse("" + returnDict["ret"]);
            if (retCode == 0)
            {
                if (succCallback != null)
                {
                    succCallback(cmdOrder);
                }
            }
            else
            {
                switch (retCode)
                {
                    // Clears the logged-in flag and re-runs the same command with the original
                    // payload and callbacks, so the caller hears only from the retry.
                    case 1006:
                        player.IsLogined = false;
                        player.IsCanLogin = true;
                        CommandExecutor.Execute(cmd, rePostObj, succCallback, failCallback, errorCallback);
                        break;
                    case 1013:
                        if (failCallback != null)
                        {
                            failCallback(cmdOrder);
                        }
                        break;
                    // The same retry as 1006, except that authorisation is also cleared.
                    case 1012:
                    case 1014:
                        player.IsAuthed = false;
                        player.IsLogined = false;
                        player.IsCanLogin = true;
                        CommandExecutor.Execute(cmd, rePostObj, succCallback, failCallback, errorCallback);
                        break;
                    default:
                        if (failCallback != null)
                        {
                            failCallback(cmdOrder);
                        }
                        break;
                }
            }
        }
        else
        {
            // Transport errors go to errorCallback, while ret-code failures go to failCallback.
            Debugger.Log(www.error);

            if (errorCallback != null)
            {
                errorCallback(cmdOrder);
            }
        }
        // Runs after every callback path, so the reply data and the WWW handle are gone once the
        // callbacks return.
        Remove(cmd, cmdOrder);
        wwwFlagMap.Remove(cmd + "_" + cmdOrder);
    }

    private void Put(String cmd, int cmdOrder, Dictionary<String, object> returnDict)
    {
        // Creates the per-command map on first use, then copies the reply into a new Map stored
        // under this order number.
        Map<int, Map<String, object>> tempMap = dataMap.Get(cmd);
        if (tempMap == null)
        {
            tempMap = new Map<int, Map<string, object>>();
            dataMap.Put(cmd, tempMap);
        }
        Map<String, object> orderTempMap = new Map<string, object>();
        foreach (KeyValuePair<string, object> temp in returnDict)
        {
            orderTempMap.Put(temp.Key, temp.Value);
        }
        tempMap.Put(cmdOrder, orderTempMap);
    }

    private void Put(String cmd, int cmdOrder, WWW www)
    {
        Map<int, WWW> tempMap = wwwCacheMap.Get(cmd);
        if (tempMap == null)
        {
            tempMap = new Map<int, WWW>();
            wwwCacheMap.Put(cmd, tempMap);
        }
        tempMap.Put(cmdOrder, www);
    }

    public Map<String, object> GetResponseData(String cmd, int cmdOrder)
    {
        Map<int, Map<String, object>> cacheMap = dataMap.Get(cmd);
        return cacheMap == null ? null : cacheMap.Get(cmdOrder);
    }

    private WWW GetExecutingWWW(String cmd, int cmdOrder)
    {
        Map<int, WWW> cacheMap = wwwCacheMap.Get(cmd);
        return cacheMap == null ? null : cacheMap.Get(cmdOrder);
    }

    public void DisposeExecutingWWW(String cmd, int cmdOrder)
    {
        WWW www = GetExecutingWWW(cmd, cmdOrder);
        // Only unfinished requests are cancelled, and the flag is removed before Dispose so that
        // Processor skips the request.
        if (www != null && !www.isDone)
        {
            wwwFlagMap.Remove(cmd + "_" + cmdOrder);
            www.Dispose();
        }
    }

    public bool GetWWWFlag(String cmd, int cmdOrder)
    {
        lock (locker)
        {
            return wwwFlagMap.Get(cmd + "_" + cmdOrder);
        }
    }

    public void Remove(String cmd, int cmdOrder)
    {
        Map<int, Map<String, object>> dataCacheMap = dataMap.Get(cmd);
        if (dataCacheMap != null)
        {
            dataCacheMap.Remove(cmdOrder);
        }
        Map<int, WWW> cacheMap = wwwCacheMap.Get(cmd);
        if (cacheMap != null)
        {
            cacheMap.Remove(cmdOrder);
        }
    }
    #region Util
    private static String GetAuthServerURL()
    {
        return "http://" + HttpClient.authServerAddress.Ip + ":" + HttpClient.authServerAddress.Port;
    }

    private static String GetGameServerURL()
    {
        return "http://" + HttpClient.gameServerAddress.Ip + ":" + HttpClient.gameServerAddress.Port;
    }
    #endregion

    #region Serialize/Deserialize
    private byte[] EncryptData(byte[] data)
    {
        byte[] encryptedData = new byte[data.Length + 4];
        for (int i = 0; i < 4; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so each prefix byte is 0 to
            // 127; a 10-byte body becomes 14 bytes.
            encryptedData[i] = (byte)UnityEngine.Random.Range(0, 128);
        }
        Array.Copy(data, 0, encryptedData, 4, data.Length);
        return encryptedData;
    }

    private byte[] DencryptData(byte[] data)
    {
        // Input shorter than four bytes gives a negative length, and the allocation throws
        // OverflowException.
        byte[] dencryptedData = new byte[data.Length - 4];
        Array.Copy(data, 4, dencryptedData, 0, dencryptedData.Length);
        return dencryptedData;
    }
    #endregion
}

public class ServerAddress
{
    private String ip;
    private int port;

    public ServerAddress(String ip, int port)
    {
        this.ip = ip;
        this.port = port;
    }

    public String Ip
    {
        get { return ip; }
    }

    public int Port
    {
        get { return port; }
    }

    /// <summary>
    /// Declared without override, so it is used only through a ServerAddress-typed reference;
    /// string concatenation and logging go through object.ToString.
    /// </summary>
    public String ToString()
    {
        return "{" + ip + ":" + port + "}";
    }
}
