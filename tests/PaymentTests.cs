/*
 * Drives purchases from the main scene or through AndroidPurchaseController, then checks balances,
 * the messages recorded by Heard and the native call text returned by Host.Capture.
 * AndroidJavaObject.PurchasesPaid decides whether a purchase comes back paid. Each test that sets
 * that flag resets it to false in a finally block, so later tests start unpaid. One test answers
 * the Tencent path's query from a local HTTP server on a free port. Another switches the
 * catalogue's publishPlatform by reflection and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Records the messages broadcast while it lives.</summary>
sealed class Heard : List<string>, IDisposable
{
    /// <summary>
    /// Keeps each delegate it registered, keyed by message, because RemoveListener must be given
    /// the same delegate instance that was added.
    /// </summary>
    readonly Dictionary<string, Callback> listeners = new Dictionary<string, Callback>();

    public Heard(params string[] messages)
    {
        foreach (string m in messages)
        {
            string name = m;
            // Each broadcast of this message appends its name, so the list holds the messages in
            // the order they were heard, repeats included.
            listeners[name] = () => Add(name);
            Messenger.AddListener(name, listeners[name]);
        }
    }

    public void Dispose()
    {
        // Removes exactly the delegates the constructor added, which is why they were stored
        // rather than rebuilt here.
        foreach (KeyValuePair<string, Callback> kv in listeners) Messenger.RemoveListener(kv.Key, kv.Value);
    }
}

public class PaymentTests
{
    /// <summary>The main scene's PlatformPay, the tutorial prompt closed.</summary>
    static PlatformPay MainScene()
    {
        Host.FreshStart();
        Scenes.Register();
        Engine.LoadScene("MainScene");
        // A short run of frames lets the loaded scene build its UI before the tutorial prompt's
        // close button is looked up and clicked.
        Program.Frames(0.1f);
        GameObject.Find("UIRoot/Camera/Panel/TutorialModule/CloseButton").SendMessage("OnClick");
        return GameObject.Find("PlatformPay").GetComponent<PlatformPay>();
    }

    /// <summary>
    /// Calls PlatformPay.Pay for the goods and runs frames so the result is handled inside the
    /// capture, then returns the captured text; the paid flag is reset even if the call throws.
    /// </summary>
    static string Pay(PlatformPay pay, int goodsId, bool paid)
    {
        AndroidJavaObject.PurchasesPaid = paid;
        try
        {
            return Host.Capture(() => { pay.Pay(ResourcesMgr.Instance.GetGoods(goodsId)); Program.Frames(0.1f); });
        }
        finally { AndroidJavaObject.PurchasesPaid = false; }
    }

    /// <summary>
    /// Prefix of the buy module's paths, joined below to the diamond tab and the first row's buy
    /// button.
    /// </summary>
    const string Shop = "UIRoot/Camera/Panel/BuyModule/";

    /// <summary>Buys the shop's first diamond goods (60 diamonds, goods 4) with its buy button.</summary>
    static string BuyInShop(bool paid)
    {
        AndroidJavaObject.PurchasesPaid = paid;
        try
        {
            return Host.Capture(() =>
            {
                // Opens the shop, switches to the diamond tab and presses the first row's buy
                // button, running half a second of frames after each click before the next one.
                foreach (string path in new[] { "UIRoot/Camera/Panel/Top/ShopButton", Shop + "Titles/DiamondTab", Shop + "List/ScrollView/Grid(Clone)/Row(Clone)/BuyButton" })
                {
                    GameObject.Find(path).SendMessage("OnClick");
                    Program.Frames(0.5f);
                }
            });
        }
        finally { AndroidJavaObject.PurchasesPaid = false; }
    }

    [Fact]
    public void UnpaidGoodsGrantNothingAndTheExtraTimeGoodsResumeTheTimer()
    {
        PlatformPay pay = MainScene();
        using (Heard heard = new Heard("TimeContinue"))
        {
            // Unpaid, the store is still called with price, name and product code, but diamonds
            // stay at the new player's 50 and the player still has a single cannon.
            Assert.Contains("iapPay(600, 60钻石, PAY004)", BuyInShop(false));
            Assert.Equal(50, Player.Instance.GetDiamond());
            Assert.Contains("iapPay(2990, 烈焰炮, PAY085)", Pay(pay, 85, false));
            Assert.Single(Player.Instance.PlayerCannonList);
            Assert.Empty(heard);

            // Goods 33 differs: even unpaid it broadcasts TimeContinue once, while item 33 is
            // still not granted.
            Pay(pay, 33, false);
            Assert.Equal(new[] { "TimeContinue" }, heard);
            Assert.Null(Player.Instance.GetPlayerItem(33));
        }
    }

    [Fact]
    public void PaidGoodsAreGrantedAndBroadcastWhatTheirKindAsks()
    {
        PlatformPay pay = MainScene();
        using (Heard heard = new Heard("MoneyShopClose", "GoldShopCloseAll", "PurchaseSuccess", "RefreshRoleShop", "ReLife"))
        {
            BuyInShop(true);
            // Paid, goods 4 adds its 60 diamonds to the starting 50, giving 110, and broadcasts
            // these three messages in this order and no others that were listened for.
            Assert.Equal(110, Player.Instance.GetDiamond());
            Assert.Equal(new[] { "MoneyShopClose", "GoldShopCloseAll", "PurchaseSuccess" }, heard);
            Assert.Equal("钻石 x60", GameObject.Find("PlatformPay/BonusDialog/Item(Clone)").GetComponent<UILabel>().text);

            // Clearing between purchases lets each assertion see only the broadcasts of the
            // purchase just made.
            heard.Clear();
            Pay(pay, 85, true);
            // Goods 85 makes cannon 3 current; goods 86 below grants one of item 17 and broadcasts
            // ReLife.
            Assert.Equal(3, Player.Instance.CurCannonId);
            Assert.Equal(new[] { "RefreshRoleShop" }, heard);

            heard.Clear();
            Pay(pay, 86, true);
            Assert.Equal(1, Player.Instance.GetPlayerItem(17).Amount);
            Assert.Equal(new[] { "ReLife" }, heard);
        }
    }

    [Fact]
    public void TheTencentPathQueriesThePayServerAndTheStoreRefuses()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        // This id must come back as the openid in the server query and in the openTencentPay call.
        player.PlatformId = "OPENID";
        Assert.Equal("127.0.0.1", player.payserverIp);
        // Binding to port 0 lets the system choose a free port; the listener is stopped at once so
        // HttpListener can take that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        player.payserverPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        string query = null;
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://" + player.payserverIp + ":" + player.payserverPort + "/");
        server.Start();
        // Answers exactly one request on a background thread, recording its path and query and
        // replying with JSON whose url_params value shows up in the openTencentPay call.
        new Thread(() =>
        {
            HttpListenerContext c = server.GetContext();
            query = c.Request.Url.PathAndQuery;
            byte[] body = Encoding.UTF8.GetBytes("{\"url_params\":\"/v1/pay?token=T1\"}");
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }) { IsBackground = true }.Start();
        Heard heard = new Heard("PurchaseFailed");
        // A Load component with its own label is built by hand as the overlay PurchaseUseCash is
        // given; it must be inactive once the purchase fails.
        GameObject overlay = new GameObject("Load");
        Load load = overlay.AddComponent<Load>();
        load.tipLabel = overlay.AddComponent<UILabel>();
        try
        {
            string log = Host.Capture(() =>
            {
                AndroidPurchaseController.Instance.PurchaseUseCash(ResourcesMgr.Instance.GetGoods(74), load);
                // Polls at most 100 times, sleeping 20 ms and running frames each time, until
                // PurchaseFailed is heard.
                for (int i = 0; i < 100 && heard.Count == 0; i++) { Thread.Sleep(20); Program.Frames(0.1f); }
            });
            Assert.StartsWith("/project-queryserver/query?openid=OPENID&", query);
            Assert.Contains("&goods_id=74&id=" + player.Id, query);
            Assert.Contains("openTencentPay(OPENID, ", log);
            Assert.Contains("/v1/pay?token=T1, 1, openid, kp_actoken)", log);
            Assert.Equal(new[] { "PurchaseFailed" }, heard);
            Assert.False(overlay.activeSelf);
        }
        finally
        {
            // Closing the server and removing the listeners and the hand-built overlay happen even
            // when an assertion above fails.
            server.Close();
            heard.Dispose();
            UnityEngine.Object.Destroy(overlay);
        }
    }

    [Fact]
    public void TheOtherPlatformPathCallsIapPay()
    {
        MainScene();
        Heard heard = new Heard("TimeContinue");
        // Reads ResourcesMgr's private catalogue by reflection; publishPlatform 2 takes the iapPay
        // path, and the finally block puts back 1 as a long.
        Dictionary<string, object> catalogue = (Dictionary<string, object>)typeof(ResourcesMgr)
            .GetField("catalogue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ResourcesMgr.Instance);
        catalogue["publishPlatform"] = 2;
        try
        {
            string log = Host.Capture(() =>
            {
                // No overlay is passed; unpaid goods 33 still calls iapPay and broadcasts
                // TimeContinue.
                AndroidPurchaseController.Instance.PurchaseUseCash(ResourcesMgr.Instance.GetGoods(33), null);
                Program.Frames(0.1f);
            });
            Assert.Contains("iapPay(200, 加时15秒, PAY033)", log);
            Assert.Equal(new[] { "TimeContinue" }, heard);
        }
        finally { catalogue["publishPlatform"] = 1L; heard.Dispose(); }
    }
}
