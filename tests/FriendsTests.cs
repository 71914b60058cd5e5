/*
 * Tests friend ranking and rank rewards. Rows are stored as JSON in PlayerPrefs under FriendsKey,
 * and the local player store reads them from there. FriendsTests calls that store directly.
 * FriendsSceneTests first seeds rows and saves a fresh player. It then loads MainScene and taps
 * widgets by their path under the panel, waiting out the Load spinner after each tap. Finally it
 * reads the labels, sprites and PlayerPrefs the taps leave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FriendsTests
{
    /// <summary>Stores the friend rows as the server would send them: id, weekly and daily score.</summary>
    internal static void Friends(params Tuple<string, int, int>[] rows)
    {
        // Last week's and last day's scores copy the weekly and daily ones; the name is "n" plus
        // the id, so "f2" shows as "nf2".
        PlayerPrefs.SetString(LocalPlayerDAOImpl.FriendsKey, "[" + string.Join(",", rows.Select(r =>
            "{\"playerId\":\"" + r.Item1 + "\",\"name\":\"n" + r.Item1 + "\",\"score\":" + r.Item2 + ",\"dailyScore\":" + r.Item3 +
            ",\"lastWeekScore\":" + r.Item2 + ",\"lastDailyScore\":" + r.Item3 + ",\"cannonId\":1,\"cannonLevel\":2,\"stage\":3,\"star\":4}")) + "]");
    }

    static Tuple<string, int, int> Row(string id, int week, int day) { return Tuple.Create(id, week, day); }

    [Fact]
    public void RankRewardGoesByTheRankInItsListOncePerPeriod()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        PlayerDAO dao = player.GetPlayerDao();
        // Eleven others, o0 to o10: o0 scores 600 in the week and the rest 100, with daily scores
        // 101 to 111. The player scores 500 in the week and 50 in the day.
        List<Tuple<string, int, int>> rows = Enumerable.Range(0, 11).Select(i => Row("o" + i, i == 0 ? 600 : 100, 100 + i)).ToList();
        rows.Add(Row(player.Id, 500, 50));
        Friends(rows.ToArray());

        PlayerFriendsInfo page = dao.LoadPlayerFriends(player, 2, 1, 5, true);
        Assert.Equal(3, page.SportFriendPageNum);
        // Twelve players give 3 pages, and the player is 12th: a daily 50 is below every other
        // daily score.
        Assert.Equal(12, page.SportFriendList.Single(f => f.PlayerId == player.Id).Rank);
        // Second place in the week (600, 500, 100…) pays 15000 and the daily claim pays 588; both
        // add to the starting 1000 gold.
        Assert.Equal(15000, dao.ReceiveRankReward(player, 1));
        Assert.Equal(588, dao.ReceiveRankReward(player, 2));
        Assert.Equal(1000 + 15000 + 588, player.GetGold());
        // Claiming the same period twice throws, and its code is RankRewardClaimed.
        Assert.Equal(LocalPlayerDAOImpl.RankRewardClaimed, Assert.Throws<ResponseException>(() => dao.ReceiveRankReward(player, 1)).Code);
        PlayerRankInfos due = dao.QueryRank(player);
        // Once both periods are claimed, no reward is due in either list.
        Assert.Empty(due.PlayerFriendList);
        Assert.Empty(due.SportFriendList);
    }
}

public class FriendsSceneTests
{
    const string P = "UIRoot/Camera/Panel/";
    const string Reward = "WeekRankRewardModule/";

    /// <summary>A fresh player "me" among friends f0.. scoring 100 less each from 100 x count in the week, 100 more each from 100 today.</summary>
    static void Seed(int myWeek, int myDay, int count)
    {
        Host.FreshStart();
        ScoreRankInfoMgr.isShowed = false;
        Player.Instance.GetPlayerDao().SaveData(Player.Instance);
        List<Tuple<string, int, int>> rows = Enumerable.Range(0, count).Select(i => Tuple.Create("f" + i, 100 * (count - i), 100 * (i + 1))).ToList();
        rows.Add(Tuple.Create(Player.Instance.Id, myWeek, myDay));
        FriendsTests.Friends(rows.ToArray());
    }

    static void Start()
    {
        Scenes.Register();
        Engine.LoadScene("MainScene");
        Program.Frames(0.1f);
    }

    static void Tap(string path)
    {
        GameObject.Find(P + path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        Program.Frames(0.1f);
        // Waits up to about 5 s in real time (500 × 10 ms), running a frame each time, until the
        // Load spinner is gone.
        for (int i = 0; i < 500 && GameObject.Find(P + "Load") != null; i++)
        {
            System.Threading.Thread.Sleep(10);
            Program.Frames(Program.FrameTime);
        }
    }

    static string Text(string path)
    {
        GameObject go = GameObject.Find(P + path);
        // Gives null when the widget is absent, so tests can check that it was removed.
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    [Fact]
    public void FriendsModuleSwitchesTabsAndShowsRankedRows()
    {
        Seed(250, 250, 3);
        ScoreRankInfoMgr.isShowed = true;
        Start();
        string sport = "MainModuleFrame/FriendPanel/SportList/ScrollView/Grid/";
        Assert.Equal("运动会", Text("MainModuleFrame/SportTab/WeekLabel"));
        Assert.Equal("nf2", Text(sport + "0000/NameLabel"));
        Assert.Equal("300", Text(sport + "0000/ScoreLabel"));
        Assert.Equal("[f3f230]我", Text(sport + "0001/NameLabel"));
        Assert.Equal("[f3f230]250", Text(sport + "0001/ScoreLabel"));
        Assert.Equal("rank2", GameObject.Find(P + sport + "0001/Medal").GetComponent<UISprite>().spriteName);
        Assert.Equal("4", Text(sport + "0003/PlaceLabel"));

        Tap("MainModuleFrame/PlayerTab");
        Assert.Null(GameObject.Find(P + "MainModuleFrame/FriendPanel/SportList"));
        Assert.Equal("好友", Text("MainModuleFrame/PlayerTab/WeekLabel"));
        Assert.Equal("运动会", Text("MainModuleFrame/SportTab/DayLabel"));
        Assert.Equal("我", Text("MainModuleFrame/FriendPanel/PlayerList/ScrollView/Grid/0001/NameLabel"));
        Assert.Equal(FriendMode.PlayerFriend, GameObject.Find(P + "MainModule").GetComponent<MainModuleScript>().friendMode);
    }

    [Fact]
    public void AddFriendSendsTheTypedIdOnTheWorkerThread()
    {
        Seed(0, 0, 0);
        ScoreRankInfoMgr.isShowed = true;
        Start();
        Tap("MainModuleFrame/AddFriendButton");
        Assert.Equal(Player.Instance.Id, Text("MainModuleFrame/AddFriend/GameId"));
        UILabel input = GameObject.Find(P + "MainModuleFrame/AddFriend/Input/Label").GetComponent<UILabel>();
        // A blank id is refused with a message, and no request is stored.
        input.text = " ";
        Tap("MainModuleFrame/AddFriend/SendButton");
        Assert.Equal("请输入对方id。", Text("Dialog/Message"));
        Assert.False(PlayerPrefs.HasKey(LocalPlayerDAOImpl.FriendRequestsKey));
        Tap("Dialog/OKButton");

        input.text = "f9";
        Tap("MainModuleFrame/AddFriend/SendButton");
        Assert.Equal("好友请求发送成功", Text("Dialog/Message"));
        Assert.Equal("f9", PlayerPrefs.GetString(LocalPlayerDAOImpl.FriendRequestsKey));
        Tap("Dialog/OKButton");

        // The player's own id is refused.
        input.text = Player.Instance.Id;
        Tap("MainModuleFrame/AddFriend/SendButton");
        Assert.Equal("不能添加自己为好友", Text("Dialog/Message"));
    }

    [Theory]
    [InlineData(2000, 7, "CupReward", 20000 + 8888)]
    [InlineData(450, 7, "FinalistReward", 8000 + 988)]
    [InlineData(0, 24, null, 0)]
    public void RankRewardsAreClaimedWeekThenDay(int myScore, int friends, string screen, int gold)
    {
        // With 7 friends (weeks 700 to 100, days 100 to 700), 2000 is first in both and 450 is
        // fourth in both. With 24 friends, 0 wins nothing and no reward screen opens.
        Seed(myScore, myScore, friends);
        Start();
        Assert.Equal("每周排行", Text(Reward + "RankList/Title"));
        ScoreRankInfo mine = GameObject.Find(P + Reward + "RankList/ScrollView/Grid").transform.Cast<Transform>().Select(t => t.GetComponent<ScoreRankInfo>()).Single(r => r.playerFriend.PlayerId == Player.Instance.Id);
        Assert.Equal("bottom-orange", mine.bottom.spriteName);

        // Claiming the week turns the module to the day; after both claims it closes, and the gold
        // label shows 1000 plus the rewards.
        Tap(Reward + "RankList/ReceiveButton");
        if (screen != null) Tap(Reward + screen);
        Assert.Equal("每日排行", Text(Reward + "RankList/Title"));
        Tap(Reward + "RankList/ReceiveButton");
        if (screen != null) Tap(Reward + screen);
        Assert.Null(GameObject.Find(P + "WeekRankRewardModule"));
        Assert.Equal((1000 + gold).ToString(), Text("Top/Gold"));
        Assert.NotNull(GameObject.Find(P + "MainModuleFrame/FriendPanel"));
    }

    [Fact]
    public void AClaimRefusedShowsTheErrorAndClosesTheModule()
    {
        Seed(0, 0, 24);
        Start();
        // Claiming the week beforehand makes the module's claim fail; the error dialog shows and
        // the module closes once it is dismissed.
        Player.Instance.GetPlayerDao().ReceiveRankReward(Player.Instance, 1);
        Tap(Reward + "RankList/ReceiveButton");
        Assert.Equal("奖励已领取", Text("Dialog/Message"));
        Tap("Dialog/OKButton");
        Assert.Null(GameObject.Find(P + "WeekRankRewardModule"));
    }

    [Fact]
    public void ScrollViewsKeepTheirRowsWithinBoundsAndCullThoseOutside()
    {
        Seed(0, 0, 24);
        Start();
        UISelfScrollView ranks = GameObject.Find(P + Reward + "RankList/ScrollView").GetComponent<UISelfScrollView>();
        float top = ranks.transform.localPosition.y;
        // Dragging 5000 down moves the list out of bounds, so RestrictWithinBounds reports a move
        // and puts it back at the top.
        ranks.MoveRelative(new Vector3(0f, -5000f, 0f));
        Assert.True(ranks.RestrictWithinBounds(true));
        Assert.Equal(top, ranks.transform.localPosition.y);
        // A glide moves the rows by its momentum once a frame.
        Vector3 glide = ranks.transform.TransformPoint(new Vector3(0f, 5f, 0f)) - ranks.transform.position, before = ranks.transform.position;
        // Sets the private momentum directly, then runs one 1/30 s frame.
        typeof(UIScrollView).GetField("mMomentum", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ranks, glide);
        Program.Frames(1 / 30f);
        Assert.Equal(before.y + glide.y, ranks.transform.position.y, 3);

        Seed(0, 0, 9);
        ScoreRankInfoMgr.isShowed = true;
        Start();
        string grid = "MainModuleFrame/FriendPanel/SportList/ScrollView/Grid/";
        // Ten rows (9 friends and me): only those near the view exist, so 0002 is made and 0004 is
        // not.
        Assert.NotNull(GameObject.Find(P + grid + "0002"));
        Assert.Null(GameObject.Find(P + grid + "0004"));
        UIScrollView friends = GameObject.Find(P + grid).transform.parent.GetComponent<UIScrollView>();
        // Scrolling far up culls the first row. Restricting brings the last rows into view and
        // reports a move, and a second call finds nothing left to move.
        friends.MoveRelative(new Vector3(0f, 5000f, 0f));
        Assert.Null(GameObject.Find(P + grid + "0000"));
        Assert.True(friends.RestrictWithinBounds(true));
        Assert.NotNull(GameObject.Find(P + grid + "0009"));
        Assert.Null(GameObject.Find(P + grid + "0005"));
        Assert.False(friends.RestrictWithinBounds(true));
    }
}
