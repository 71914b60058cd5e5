using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A fresh start with the game server stand-in on a free port, as the catalogue would name it.</summary>
    static GameServer StartServer(int port)
    {
        GameServer server = new GameServer(Path.Combine(Host.FreshStart(), "server"));
        server.Start(port);
        Point(port);
        return server;
    }

    static void Point(int port)
    {
        HttpClient.authServerAddress = HttpClient.gameServerAddress = new ServerAddress("127.0.0.1", port);
        foreach (Type t in new[] { typeof(LogUploader) })
            t.GetField("isStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>Runs frames (with real time for the requests) until done, at most seconds of game time.</summary>
    static bool RunUntil(Func<bool> done, float seconds = 20f)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            Engine.Frame(1f / 30f);
            if (done()) return true;
            Thread.Sleep(3);
        }
        return false;
    }

    static byte[] Frame(string cmd, int seq)
    {
        byte[] msg = ProtobufUtility.SerializeProtoBuf(new ResponseMsgProto.ResponseMsg { cmd = cmd, ret = 0, seq = seq });
        return new[] { (byte)(msg.Length >> 8), (byte)msg.Length }.Concat(msg).ToArray();
    }

    static byte[] Read(Socket s, int count)
    {
        byte[] b = new byte[count];
        for (int n = 0; n < count; ) n += s.Receive(b, n, count - n, SocketFlags.None);
        return b;
    }

    [Fact]
    public void LogLinesGoToTheServerEvery5sUpTo300AtATimeAndLeaveTheFile()
    {
        GameServer server = StartServer(FreePort());
        LogFactory.Init();
        LogFactory.logPath = Path.Combine(Application.persistentDataPath, "log.txt");
        File.WriteAllLines(LogFactory.logPath, Enumerable.Range(0, 350).Select(i => "line " + i));
        LogUploader uploader = new GameObject("LogUploader").AddComponent<LogUploader>();
        string sent = server.LogFile(Player.Instance.Id);
        try
        {
            RunUntil(() => false, 4.5f);
            Assert.False(File.Exists(sent));
            Assert.True(RunUntil(() => File.ReadAllLines(LogFactory.logPath)[0] == "line 300"));
            Assert.Equal(Enumerable.Range(0, 300).Select(i => "line " + i), File.ReadAllLines(sent));
            Assert.Equal(50, File.ReadAllLines(LogFactory.logPath).Length);
            Assert.True(RunUntil(() => File.ReadAllText(LogFactory.logPath) == ""));
            Assert.Equal(350, File.ReadAllLines(sent).Length);
        }
        finally { UnityEngine.Object.Destroy(uploader.gameObject); Engine.Frame(0f); server.Stop(); }
    }

    [Fact]
    public void DaoGetsAndPostsAForm()
    {
        int port = FreePort();
        HttpListener web = new HttpListener();
        web.Prefixes.Add("http://127.0.0.1:" + port + "/");
        web.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = web.GetContext(); } catch (Exception) { return; }
                string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery + " " + body);
                c.Response.OutputStream.Write(answer, 0, answer.Length);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        try
        {
            string url = "http://127.0.0.1:" + port + "/rank?week=3";
            WWW get = DAO.Instance.OpenURL(url);
            WWW post = DAO.Instance.OpenURL(url, new System.Collections.Generic.Dictionary<string, string> { { "name", "小明 1" }, { "score", "90" } });
            Assert.True(RunUntil(() => get.isDone && post.isDone));
            Assert.Equal("GET /rank?week=3 ", get.text);
            Assert.Equal("POST /rank?week=3 name=%E5%B0%8F%E6%98%8E%201&score=90", post.text);
        }
        finally { web.Close(); }
    }

    [Fact]
    public void TheTcpClientFramesRequestsAndRoutesRepliesAndPushes()
    {
        TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
        peer.Start();
        int port = ((IPEndPoint)peer.LocalEndpoint).Port;
        NetworkCommunication net = NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.GAME);
        NetworkCommunicationMgr mgr = NetworkCommunicationMgr.INSTANCE;
        net.ConnectAndStartThread("127.0.0.1", port);
        using (Socket s = peer.AcceptSocket())
        {
            net.Send(new byte[300]);
            Assert.Equal(new byte[] { 1, 0x2C }, Read(s, 302).Take(2));
            s.Send(Frame("buy", 7).Concat(Frame("mail", 0)).ToArray());
            Assert.Equal("buy", mgr.GetDataPackage(7, 3000).cmd);
            Assert.Equal("mail", mgr.GetServerPushDataPackage("mail", 3000).cmd);
            Assert.Null(mgr.GetDataPackage(8, 100));
            Assert.Null(mgr.GetServerPushDataPackage("gift", 100));
            // A frame cut off at the end of a read is dropped; the next read is parsed anew.
            s.Send(Frame("buy", 9).Concat(Frame("buy", 10).Take(4)).ToArray());
            Assert.Equal(9, mgr.GetDataPackage(9, 3000).seq);
            Assert.Null(mgr.GetDataPackage(10, 300));
            s.Send(Frame("buy", 11));
            Assert.Equal(11, mgr.GetDataPackage(11, 3000).seq);
            net.CloseConnectAndThread();
        }
        peer.Stop();
        Assert.Equal(-1, Assert.Throws<ResponseException>(() => net.ConnectAndStartThread("127.0.0.1", port)).Code);
    }

    [Fact]
    public void TcpAndHttpProtocolsSendAndReceive()
    {
        TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
        peer.Start();
        int port = ((IPEndPoint)peer.LocalEndpoint).Port;
        Protocol tcp = ProtocolFactory.CreateProtocol();
        Protocol http = ProtocolFactory.CreateProtocol(ProtocolCategory.HTTP);
        tcp.Connect("127.0.0.1", port);
        using (Socket s = peer.AcceptSocket())
        {
            tcp.Send(new byte[] { 5, 6, 7 });
            Assert.Equal(new byte[] { 0, 3, 5, 6, 7 }, Read(s, 5));
            s.Send(new byte[] { 8, 9 });
            Assert.Equal(new byte[] { 8, 9 }, tcp.Receive());
            s.Shutdown(SocketShutdown.Both);
            Assert.Null(tcp.Receive());
        }
        http.Connect("127.0.0.1", port);
        using (Socket s = peer.AcceptSocket())
        {
            http.Send(Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n"));
            Assert.Equal("GET / HTTP/1.0\r\n\r\n", Encoding.ASCII.GetString(Read(s, 18)));
            s.Send(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n"));
            Assert.Equal("HTTP/1.0 200 OK\r\n", Encoding.ASCII.GetString(http.Receive()));
        }
        tcp.Close();
        http.Close();
        peer.Stop();
        Assert.Equal(-1, Assert.Throws<ResponseException>(() => tcp.Connect("127.0.0.1", port)).Code);
    }
}
