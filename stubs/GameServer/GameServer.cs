// Stand-in for the game server (the auth and the game server of HttpClient, on one port): it
// listens on 127.0.0.1, reads each posted command as HttpClient frames it (4 bytes, then the gzip
// of the JSON request) and answers in the same framing with the JSON reply, whose "ret" is 0 or
// the error code the client handles. Tokens (AUTH) and sessions (LOGIN) live in memory, so after
// a restart the client gets 1006 and 1014 and signs in again; the players' records (free lottery,
// task, daily login, mails) are kept in players.json and the uploaded logs in logs/<player>.log
// under the data folder.
//   mono GameServer.exe [port, default 8080] [data folder, default gameserver-data]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Main builds the server over its data folder, loading any saved players, and Start runs Serve on
/// a background thread that handles one request at a time. Serve skips the first four bytes before
/// unzipping, and puts four random bytes below 128 ahead of the gzipped reply. A request that fails
/// to parse gets status 400. Answer checks, under the tokens lock, that auth has a playerId, that
/// login has a token issued to that same player within TokenLife, and that any other command has a
/// session owned by that player. GetAccount writes players.json only when it creates a record.
/// </summary>
public class GameServer
{
    public const int Ok = 0;
    public const int NoCommand = 1001;
    public const int NotLogined = 1006;
    public const int TokenExpired = 1012;
    public const int BadParams = 1013;
    public const int NoToken = 1014;

    /// <summary>A player's record as the heartbeat tells it.</summary>
    public class Account
    {
        public bool freeLottery = true;
        public int taskId = -1;
        public int taskStatus;
        /// <summary>The day (yyyy-MM-dd) the daily login reward was last taken.</summary>
        public string dailyLoginDay = "";
        public int mails;
    }

    class Token
    {
        public string playerId;
        public DateTime issued;
    }

    public TimeSpan TokenLife = TimeSpan.FromDays(1);

    readonly string folder;
    readonly Dictionary<string, Account> accounts;
    readonly Dictionary<string, Token> tokens = new Dictionary<string, Token>();
    readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
    readonly Random random = new Random();
    HttpListener listener;

    public GameServer(string folder)
    {
        this.folder = folder;
        Directory.CreateDirectory(Path.Combine(folder, "logs"));
        string file = Path.Combine(folder, "players.json");
        accounts = File.Exists(file)
            ? JsonConvert.DeserializeObject<Dictionary<string, Account>>(File.ReadAllText(file))
            : new Dictionary<string, Account>();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        GameServer server = new GameServer(args.Length > 1 ? args[1] : "gameserver-data");
        server.Start(port);
        Console.WriteLine("game server on 127.0.0.1:" + port + ", data in " + Path.GetFullPath(server.folder));
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    /// <summary>The record of a player, made when it is first asked for.</summary>
    public Account GetAccount(string playerId)
    {
        lock (accounts)
        {
            Account account;
            if (!accounts.TryGetValue(playerId, out account))
            {
                account = accounts[playerId] = new Account();
                File.WriteAllText(Path.Combine(folder, "players.json"), JsonConvert.SerializeObject(accounts, Formatting.Indented));
            }
            return account;
        }
    }

    public string LogFile(string playerId)
    {
        return Path.Combine(folder, "logs", playerId + ".log");
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            try
            {
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                byte[] data = body.ToArray();
                JObject request = JObject.Parse(Encoding.UTF8.GetString(Unzip(data, 4)));
                byte[] reply = Zip(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Answer(request))));
                byte[] framed = new byte[reply.Length + 4];
                for (int i = 0; i < 4; i++) framed[i] = (byte)random.Next(0, 128);
                Array.Copy(reply, 0, framed, 4, reply.Length);
                context.Response.OutputStream.Write(framed, 0, framed.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("bad request: " + e.Message);
                try { context.Response.StatusCode = 400; } catch (InvalidOperationException) { }
            }
            context.Response.Close();
        }
    }

    /// <summary>The reply to one command.</summary>
    public Dictionary<string, object> Answer(JObject request)
    {
        string cmd = (string)request["cmd"];
        string playerId = (string)request["playerId"];
        Console.WriteLine("< " + cmd + " " + playerId);
        Dictionary<string, object> reply = new Dictionary<string, object>();
        lock (tokens)
        {
            if (cmd == "auth")
            {
                if (string.IsNullOrEmpty(playerId)) return Ret(reply, BadParams);
                GetAccount(playerId);
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = new Token { playerId = playerId, issued = DateTime.UtcNow };
                reply["token"] = token;
                return Ret(reply, Ok);
            }
            if (cmd == "login")
            {
                Token token;
                if (!tokens.TryGetValue((string)request["token"] ?? "", out token) || token.playerId != playerId)
                    return Ret(reply, NoToken);
                if (DateTime.UtcNow - token.issued > TokenLife)
                    return Ret(reply, TokenExpired);
                string session = Guid.NewGuid().ToString("N");
                sessions[session] = playerId;
                reply["session"] = session;
                return Ret(reply, Ok);
            }
            string owner;
            if (!sessions.TryGetValue((string)request["session"] ?? "", out owner) || owner != playerId)
                return Ret(reply, NotLogined);
        }
        Account account = GetAccount(playerId);
        if (cmd == "heartbeat")
        {
            reply["is_freelottery"] = account.freeLottery;
            reply["has_task"] = account.taskId >= 0;
            reply["task_id"] = account.taskId;
            reply["task_status"] = account.taskStatus;
            reply["has_dailyTask"] = account.dailyLoginDay != DateTime.Now.ToString("yyyy-MM-dd");
            reply["mail_amount"] = account.mails;
            return Ret(reply, Ok);
        }
        if (cmd == "lognew")
        {
            string log = (string)request["log"];
            if (log == null) return Ret(reply, BadParams);
            File.AppendAllText(LogFile(playerId), log);
            return Ret(reply, Ok);
        }
        return Ret(reply, NoCommand);
    }

    static Dictionary<string, object> Ret(Dictionary<string, object> reply, int ret)
    {
        reply["ret"] = ret;
        Console.WriteLine("> " + JsonConvert.SerializeObject(reply));
        return reply;
    }

    static byte[] Zip(byte[] data)
    {
        MemoryStream ms = new MemoryStream();
        using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress)) gzip.Write(data, 0, data.Length);
        return ms.ToArray();
    }

    static byte[] Unzip(byte[] data, int offset)
    {
        MemoryStream ms = new MemoryStream();
        using (GZipStream gzip = new GZipStream(new MemoryStream(data, offset, data.Length - offset), CompressionMode.Decompress)) gzip.CopyTo(ms);
        return ms.ToArray();
    }
}
