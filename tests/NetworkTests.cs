/*
 * Tests the client's networking against a GameServer run on a loopback port, against bare
 * TcpListener peers and against HttpListener endpoints on free ports. Start points both the auth
 * and the game server addresses at one port, so a single GameServer answers every command.
 * Requests finish on background threads, so RunUntil advances engine frames and sleeps real time
 * between them until a condition holds or a game-time limit runs out. The tests cover log uploads,
 * heartbeat results on the main scene, signing in again after a server restart, the loading
 * spinner, image caching, DAO form requests, the framing of the TCP client, and the raw TCP and
 * HTTP protocols.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    static TcpListener Peer(out int port)
    {
        // Port 0 lets the system pick a free port, which is read back from the bound endpoint.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        port = ((IPEndPoint)l.LocalEndpoint).Port;
        return l;
    }

    static int FreePort()
    {
        int port;
        // The listener is stopped right away, so the port it got can be bound by a server started
        // later.
        Peer(out port).Stop();
        return port;
    }

    /// <summary>A fresh start (with the main scene) talking to the server stand-in's port.</summary>
    static string Start(int port, bool mainScene)
    {
        string dir = Host.FreshStart();
        Scenes.Register();
        TutorialModuleScript.Opened = true;
        if (mainScene) Engine.LoadScene("MainScene");
        // Auth and game requests both go to the same local port.
        HttpClient.authServerAddress = HttpClient.gameServerAddress = new ServerAddress("127.0.0.1", port);
        return dir;
    }

    static GameServer StartServer(int port, bool mainScene = false)
    {
        GameServer server = new GameServer(Path.Combine(Start(port, mainScene), "server"));
        server.Start(port);
        return server;
    }

    /// <summary>Frames, with real time for requests, until done (at most seconds of game time).</summary>
    static bool RunUntil(Func<bool> done, float seconds = 20f)
    {
        // Each pass is one frame of 1/30 s plus 10 ms of real sleep. The 20-second default gives
        // 600 frames and about 6 s of real waiting.
        for (int i = 0; i < seconds * 30; i++)
        {
            Engine.Frame(1f / 30f);
            if (done()) return true;
            Thread.Sleep(10);
        }
        return false;
    }

    static void End(params GameServer[] servers)
    {
        // Called with no arguments it stops nothing, which is how tests without their own server
        // end.
        foreach (GameServer s in servers) s.Stop();
    }

    static HttpListener Web(int port, Func<HttpListenerRequest, string, byte[]> answer)
    {
        HttpListener web = new HttpListener();
        web.Prefixes.Add("http://127.0.0.1:" + port + "/");
        web.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext c;
                // Once the listener is closed, GetContext throws and the serving thread returns.
                try { c = web.GetContext(); } catch { return; }
                // The request body is read in full and passed to the answer function, whose bytes
                // become the response.
                byte[] b = answer(c.Request, new StreamReader(c.Request.InputStream).ReadToEnd());
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return web;
    }

    static byte[] Frame(string cmd, int seq)
    {
        byte[] msg = ProtobufUtility.SerializeProtoBuf(new ResponseMsgProto.ResponseMsg { cmd = cmd, seq = seq });
        // The frame starts with a two-byte big-endian length. A 300-byte message starts 0x01,
        // 0x2C.
        return new[] { (byte)(msg.Length >> 8), (byte)msg.Length }.Concat(msg).ToArray();
    }

    static byte[] Read(Socket s, int count)
    {
        byte[] b = new byte[count];
        // Receive may return fewer bytes than asked, so it is called again until count bytes have
        // arrived.
        for (int n = 0; n < count; ) n += s.Receive(b, n, count - n, SocketFlags.None);
        return b;
    }

    [Fact]
    public void LogLinesGoToTheServerEvery5sUpTo300AtATimeAndLeaveTheFile()
    {
        GameServer server = StartServer(FreePort());
        LogFactory.Init();
        LogFactory.logPath = Path.Combine(Application.persistentDataPath, "log.txt");
        // Upload runs take at most 300 lines, so 350 lines need two runs.
        for (int i = 0; i < 350; i++) Debugger.Log("line " + i);
        new GameObject("LogUploader").AddComponent<LogUploader>();
        string sent = server.LogFile(Player.Instance.Id);
        try
        {
            Program.Frames(4.5f);
            // No upload has happened after 4.5 seconds, because uploads start at 5 seconds.
            Assert.False(File.Exists(sent));
            Assert.True(RunUntil(() => File.ReadAllLines(LogFactory.logPath)[0] == "line 300"));
            Assert.Equal(Enumerable.Range(0, 300).Select(i => "line " + i), File.ReadAllLines(sent));
            // The lines logged while an upload is in flight (its replies) stay and go next.
            Assert.True(RunUntil(() => File.ReadAllLines(LogFactory.logPath).All(l => l.StartsWith("response json"))));
            Assert.Equal(Enumerable.Range(0, 350).Select(i => "line " + i), File.ReadAllLines(sent).Where(l => l.StartsWith("line")));
            Assert.Contains(File.ReadAllLines(sent), l => l.Contains("token"));
            // Unsent lines stay while the server is away.
            server.Stop();
            // Lines from Debug.Log reach the same log file.
            Debug.Log("late");
            RunUntil(() => false, 6f);
            Assert.Contains("late", File.ReadAllLines(LogFactory.logPath));
        }
        finally { End(); }
    }

    [Fact]
    public void WithTheServerDownAndThenUpTheFileAndTheUploadCarryEachLineOnce()
    {
        int port = FreePort();
        Start(port, false);
        LogFactory.Init();
        LogFactory.logPath = Path.Combine(Application.persistentDataPath, "log.txt");
        new GameObject("LogUploader").AddComponent<LogUploader>();
        // The first upload, at 5 seconds, finds no log file.
        Program.Frames(5.5f); // the first upload finds no file yet
        Debug.Log("one");
        // Failed uploads over 16 seconds leave the line in the file exactly once.
        RunUntil(() => false, 16f);
        Assert.Single(File.ReadAllLines(LogFactory.logPath), l => l == "one");
        GameServer server = new GameServer(Path.Combine(Application.persistentDataPath, "server"));
        server.Start(port);
        try
        {
            // Once the server is up, the line leaves the file and the server gets it once.
            Assert.True(RunUntil(() => !File.ReadAllLines(LogFactory.logPath).Contains("one")));
            Assert.Single(File.ReadAllLines(server.LogFile(Player.Instance.Id)), l => l == "one");
        }
        finally { End(server); }
    }

    [Fact]
    public void TheServerAnswersTheNextClientWhenOneDropsItsConnection()
    {
        int port = FreePort(), succ = 0;
        GameServer server = StartServer(port);
        // The body is four zero bytes followed by the compressed JSON of a sign-in.
        byte[] body = new byte[4].Concat(ZipUtil.Compress(Encoding.UTF8.GetBytes("{\"cmd\":\"auth\",\"playerId\":\"p\"}"))).ToArray();
        byte[] post = Encoding.ASCII.GetBytes("POST / HTTP/1.1\r\nHost: 127.0.0.1:" + port + "\r\nContent-Length: " + body.Length + "\r\n\r\n").Concat(body).ToArray();
        // Each of four connections sends the full request and is closed with linger 0, without
        // reading a reply.
        for (int i = 0; i < 4; i++)
            using (TcpClient c = new TcpClient("127.0.0.1", port) { LingerState = new LingerOption(true, 0) })
                c.GetStream().Write(post, 0, post.Length);
        CommandExecutor.Execute(CommandConstants.HEARTBEAT, new Map<string, object>(), o => succ++, null, null);
        // After those dropped connections the server still answers the next heartbeat, and its
        // success callback runs once.
        Assert.True(RunUntil(() => succ == 1));
        End(server);
    }

    [Fact]
    public void TheHeartbeatEvery30sSetsTheLotteryTheTaskButtonTheDailyLoginPointAndTheMails()
    {
        int port = FreePort();
        Start(port, true);
        // With no server, the first heartbeat fails at once and the next comes 30 seconds later,
        // which is why the limit below is 35 seconds.
        RunUntil(() => false, 1f); // no server: the first heartbeat's error, the next 30 s on
        GameServer server = new GameServer(Path.Combine(Application.persistentDataPath, "server"));
        server.Start(port);
        GameServer.Account account = server.GetAccount(Player.Instance.Id);
        account.taskId = 3;
        account.taskStatus = 1;
        account.mails = 2;
        string top = "UIRoot/Camera/Panel/Top/";
        try
        {
            // One heartbeat reply sets the mail count, the free lottery, the task id and status
            // and both top buttons.
            Assert.True(RunUntil(() => Player.Instance.mailCount == 2, 35f));
            Assert.True(Player.Instance.IsFreeLottery);
            Assert.Equal(3, DynamicButtonMgr.Instance.TaskId);
            Assert.Equal(1, DynamicButtonMgr.Instance.TaskStatus);
            Assert.All(new[] { "TaskButton", "DailyLoginRedPoint" }, b => Assert.NotNull(GameObject.Find(top + b)));
            // The reply came before the spinner's delay.
            Assert.Null(GameObject.Find("UIRoot/Camera/Panel/NetLoading"));

            account.taskId = -1;
            account.mails = 0;
            account.freeLottery = false;
            // A daily login day of today clears the daily login red point.
            account.dailyLoginDay = DateTime.Now.ToString("yyyy-MM-dd");
            // After 28 seconds the next heartbeat has not run, so the old mail count stays. Within
            // 10 more seconds the changed account values arrive.
            Program.Frames(28f);
            Assert.Equal(2, Player.Instance.mailCount);
            Assert.True(RunUntil(() => Player.Instance.mailCount == 0, 10f));
            Assert.False(Player.Instance.IsFreeLottery);
            Assert.Equal(-1, DynamicButtonMgr.Instance.TaskId);
            Assert.All(new[] { "TaskButton", "DailyLoginRedPoint" }, b => Assert.Null(GameObject.Find(top + b)));
        }
        finally { End(server); }
    }

    [Fact]
    public void CommandsSignInAgainAfterARestartOfTheServerAndReachTheirCallbacks()
    {
        int port = FreePort(), succ = 0, fail = 0, error = 0, errorOrder = 0;
        GameServer server = StartServer(port);
        Func<string, int> run = cmd => CommandExecutor.Execute(cmd, new Map<string, object>(), o => succ++, o => fail++, o => { error++; errorOrder = o; });
        string output = Host.Capture(() =>
        {
            run(CommandConstants.HEARTBEAT);
            Assert.True(RunUntil(() => succ == 1));
            server.Stop();
            // A new server has none of the old sessions or tokens, so the next heartbeat gets the
            // error codes 1006 and 1014 and succeeds after the client signs in again.
            server = new GameServer(Path.Combine(Application.persistentDataPath, "server"));
            server.Start(port);
            // Old session: 1006, old token: 1014; the client signs in again and repeats.
            run(CommandConstants.HEARTBEAT);
            Assert.True(RunUntil(() => succ == 2));
            run("lottery");
            // "lottery" reaches the failure callback, not the error callback.
            Assert.True(RunUntil(() => fail == 1));
        });
        Assert.Contains("\"ret\":1006", output);
        Assert.Contains("\"ret\":1014", output);
        Assert.Equal(0, error);
        // Not signed in, no server: the sign-in's error reaches the command's callback.
        End(server);
        Host.Restart();
        // After Host.Restart, with no server running, the heartbeat has to sign in, and that
        // sign-in's error is passed to the command's error callback with the value that Execute
        // returned.
        int order = run(CommandConstants.HEARTBEAT);
        Assert.True(RunUntil(() => error == 1));
        Assert.Equal(order, errorOrder);
    }

    [Fact]
    public void TheSpinnerOpensAfterItsDelayAndItsCloseButtonCancelsTheCommand()
    {
        int port;
        // The listener never accepts, so the heartbeat gets no reply.
        TcpListener peer = Peer(out port);
        Start(port, true);
        Engine.Frame(1f / 30f);
        int calls = 0;
        CommandExecutor.Execute(CommandConstants.HEARTBEAT, new Map<string, object>(), o => calls++, o => calls++, o => calls++);
        string path = "UIRoot/Camera/Panel/NetLoading";
        // The spinner is still hidden at 1.4 seconds and appears within the next 0.3, so its delay
        // falls between those two times.
        Program.Frames(1.4f);
        Assert.Null(GameObject.Find(path));
        Assert.True(RunUntil(() => GameObject.Find(path) != null, 0.3f));
        // Closing the spinner hides it and lets the player tap again.
        GameObject.Find(path + "/CloseButton").SendMessage("OnClick");
        Assert.Null(GameObject.Find(path));
        Assert.True(Player.Instance.isCanTap);
        peer.Stop();
        RunUntil(() => false, 3f);
        // Once cancelled, the command calls none of its three callbacks, even after the peer
        // stops.
        Assert.Equal(0, calls);
        End();
    }

    [Fact]
    public void AnImageLoadsFromItsUrlAndTheNextTimeFromTheCache()
    {
        byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13 };
        int hits = 0;
        HttpListener web = Web(FreePort(), (r, body) => { hits++; return png; });
        string url = web.Prefixes.First() + "face.png", name = Guid.NewGuid() + ".png";
        try
        {
            foreach (UITexture texture in new[] { new GameObject("A").AddComponent<UITexture>(), new GameObject("B").AddComponent<UITexture>() })
            {
                // Both textures load the same url under the same file name, so the second one is
                // read from the cache.
                ImageDownloader.INSTANCE.LoadImage(url, name, texture);
                Assert.True(RunUntil(() => texture.mainTexture != null));
                Assert.Equal(png, ((Texture2D)texture.mainTexture).EncodeToPNG());
            }
            // The endpoint was hit only once for the two loads.
            Assert.Equal(1, hits);
        }
        finally { web.Close(); }
    }

    [Fact]
    public void DaoGetsAndPostsAForm()
    {
        HttpListener web = Web(FreePort(), (r, body) => Encoding.UTF8.GetBytes(r.HttpMethod + " " + r.Url.PathAndQuery + " " + body));
        string url = web.Prefixes.First() + "rank?week=3";
        try
        {
            WWW get = DAO.Instance.OpenURL(url);
            WWW post = DAO.Instance.OpenURL(url, new System.Collections.Generic.Dictionary<string, string> { { "name", "小明 1" } });
            Assert.True(RunUntil(() => get.isDone && post.isDone));
            // A GET sends no body, so the echo ends with a space.
            Assert.Equal("GET /rank?week=3 ", get.text);
            // The form is URL-encoded, with UTF-8 characters and the space percent-encoded.
            Assert.Equal("POST /rank?week=3 name=%E5%B0%8F%E6%98%8E%201", post.text);
        }
        finally { web.Close(); }
    }

    [Fact]
    public void TheTcpClientFramesRequestsAndRoutesRepliesAndPushes()
    {
        int port;
        TcpListener peer = Peer(out port);
        NetworkCommunicationMgr mgr = NetworkCommunicationMgr.INSTANCE;
        NetworkCommunication net = mgr.GetNetworkCommunication(SERVER.GAME);
        net.ConnectAndStartThread("127.0.0.1", port);
        using (Socket s = peer.AcceptSocket())
        {
            net.Send(new byte[300]);
            // A 300-byte send gets the length prefix 0x01, 0x2C (300), so 302 bytes arrive.
            Assert.Equal(new byte[] { 1, 0x2C }, Read(s, 302).Take(2));
            s.Send(Frame("buy", 7).Concat(Frame("mail", 0)).ToArray());
            // A reply is matched to its request by seq. The seq-0 "mail" frame is delivered as a
            // push, found by its command.
            Assert.Equal("buy", mgr.GetDataPackage(7, 3000).cmd);
            Assert.Equal("mail", mgr.GetServerPushDataPackage("mail", 3000).cmd);
            // No seq 8 arrived, so the wait ends after 100 ms with null.
            Assert.Null(mgr.GetDataPackage(8, 100));
            // A frame cut off at the end of a read is completed by the next.
            s.Send(Frame("buy", 9).Concat(Frame("buy", 10).Take(4)).ToArray());
            Assert.Equal(9, mgr.GetDataPackage(9, 3000).seq);
            Assert.Null(mgr.GetDataPackage(10, 300));
            s.Send(Frame("buy", 10).Skip(4).Concat(Frame("buy", 11)).ToArray());
            Assert.Equal(10, mgr.GetDataPackage(10, 3000).seq);
            Assert.Equal(11, mgr.GetDataPackage(11, 3000).seq);
            s.Shutdown(SocketShutdown.Both);
            // After the peer shuts its socket down, the client reports it is not connected within
            // 3 seconds.
            Assert.True(SpinWait.SpinUntil(() => !net.IsConnect(), 3000));
            net.CloseConnectAndThread();
        }
        peer.Stop();
        // Connecting once the listener is stopped throws a ResponseException with code -1.
        Assert.Equal(-1, Assert.Throws<ResponseException>(() => net.ConnectAndStartThread("127.0.0.1", port)).Code);
    }

    [Fact]
    public void TcpAndHttpProtocolsSendAndReceive()
    {
        int port;
        TcpListener peer = Peer(out port);
        Protocol tcp = ProtocolFactory.CreateProtocol();
        Protocol http = ProtocolFactory.CreateProtocol(ProtocolCategory.HTTP);
        tcp.Connect("127.0.0.1", port);
        using (Socket s = peer.AcceptSocket())
        {
            tcp.Send(new byte[] { 5, 6, 7 });
            // TCP sends carry a two-byte length first, so 3 bytes arrive as 0, 3, 5, 6, 7.
            Assert.Equal(new byte[] { 0, 3, 5, 6, 7 }, Read(s, 5));
            s.Send(new byte[] { 8, 9 });
            // Receive returns the bytes as they arrived, with no length prefix.
            Assert.Equal(new byte[] { 8, 9 }, tcp.Receive());
            // The peer reads nothing: once the socket takes no more, the message goes on a new connection.
            while (!peer.Pending()) tcp.Send(new byte[1000]);
            // The message on the new connection arrives whole: 1000 bytes plus the two-byte
            // prefix.
            using (Socket s2 = peer.AcceptSocket()) { s2.ReceiveTimeout = 3000; Assert.Equal(1002, Read(s2, 1002).Length); }
            s.Shutdown(SocketShutdown.Both);
            // After the peer's shutdown, Receive returns null.
            Assert.Null(tcp.Receive());
        }
        http.Connect("127.0.0.1", port);
        using (Socket s = peer.AcceptSocket())
        {
            http.Send(new byte[] { 5, 6 });
            // The HTTP protocol sends bytes unchanged, with no prefix.
            Assert.Equal(new byte[] { 5, 6 }, Read(s, 2));
            s.Send(new byte[] { 7 });
            Assert.Equal(new byte[] { 7 }, http.Receive());
        }
        tcp.Close();
        http.Close();
        peer.Stop();
        // Connecting to the stopped listener throws a ResponseException with code -1.
        Assert.Equal(-1, Assert.Throws<ResponseException>(() => tcp.Connect("127.0.0.1", port)).Code);
    }
}
