/*
 * Checks Player and its PlayerDAO against the values a fresh start loads from the catalogue:
 * starting balances, purchases priced in diamonds or gold, where AddItem sends each id, stage
 * records and stars. Several tests save and call Host.Restart. Restart yields a new
 * Player.Instance, so only values that were actually persisted are still there afterwards. The
 * last test clicks through scenes to see the life count shown after a level starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void ANewPlayerStartsFromTheCatalogueAndComesBackAfterARestart()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        Assert.Equal(1000, player.GetGold());
        Assert.Equal(50, player.GetDiamond());
        Assert.Equal(30, player.Live);
        Assert.Equal(2, player.GetPlayerItem(21).Amount);
        Assert.Equal(2, player.DailyLoginDic[0]);
        Assert.Equal(3, player.DailyLoginDic[6]);

        // Goods 72 takes gold from 1000 to 2000 and diamonds from 50 to 40; lives drop from 30 to
        // 27 and item 10 gets 2, all saved before the restart.
        PlayerDAO dao = player.GetPlayerDao();
        dao.BuyGoods(player, ResourcesMgr.Instance.GetGoods(72));
        player.AddLive(-3);
        player.AddItem(10, 2);
        dao.SaveData(player);
        string id = player.Id;

        // A different instance with the same id and the changed values shows the data was reloaded
        // from storage.
        Host.Restart();
        Player again = Player.Instance;
        Assert.NotSame(player, again);
        Assert.Equal(id, again.Id);
        Assert.Equal(2000, again.GetGold());
        Assert.Equal(40, again.GetDiamond());
        Assert.Equal(27, again.Live);
        Assert.Equal(2, again.GetPlayerItem(10).Amount);
        Assert.Equal(2, again.GetPlayerItem(21).Amount);
    }

    [Fact]
    public void DiamondGoodsCostTheirPriceOrAreRefused()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        PlayerDAO dao = player.GetPlayerDao();
        Goods skill = ResourcesMgr.Instance.GetGoods(53);
        Assert.Equal(ItemType.Diamond, skill.PriceType);

        // Goods 53 grants one of item 23 and takes diamonds from 50 to 20, a price of 30; the
        // second buy cannot be paid, throws NotEnoughDiamond and leaves both values unchanged.
        Dictionary<int, int> granted = dao.BuyGoods(player, skill);
        Assert.Equal(new Dictionary<int, int> { { 23, 1 } }, granted);
        Assert.Equal(20, player.GetDiamond());
        Assert.Equal(1, player.GetPlayerItem(23).Amount);

        ResponseException e = Assert.Throws<ResponseException>(() => dao.BuyGoods(player, skill));
        Assert.Equal(LocalPlayerDAOImpl.NotEnoughDiamond, e.Code);
        Assert.Equal(20, player.GetDiamond());
        Assert.Equal(1, player.GetPlayerItem(23).Amount);
    }

    [Fact]
    public void GoldGoodsCostGold()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        PlayerDAO dao = player.GetPlayerDao();
        // Goods 76 costs 500 gold: 1000 to 500 to 0, the third buy throws, and each of the two
        // successful buys grants one of item 10.
        dao.BuyGoods(player, ResourcesMgr.Instance.GetGoods(76));
        Assert.Equal(500, player.GetGold());
        dao.BuyGoods(player, ResourcesMgr.Instance.GetGoods(76));
        Assert.Throws<ResponseException>(() => dao.BuyGoods(player, ResourcesMgr.Instance.GetGoods(76)));
        Assert.Equal(0, player.GetGold());
        Assert.Equal(2, player.GetPlayerItem(10).Amount);
    }

    [Fact]
    public void ItemsGoWhereTheirKindSays()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        // Ids 1, 2 and 3 change gold, diamonds and lives, and id 50 adds cannon 2 instead of a bag
        // item.
        player.AddItem(1, 5);
        player.AddItem(2, 5);
        player.AddItem(3, -1);
        player.AddItem(50, 1);
        Assert.Equal(1005, player.GetGold());
        Assert.Equal(55, player.GetDiamond());
        Assert.Equal(29, player.Live);
        Assert.Contains(player.PlayerCannonList, c => c.CannonId == 2);
        Assert.Null(player.GetPlayerItem(50));
        // Taking item 21 from 2 to 0 removes its entry instead of keeping a zero.
        player.AddItem(21, -2);
        Assert.False(player.GetPlayerItemDic().ContainsKey(21));
        // Each of the three balance changes above raises its own refresh flag.
        Assert.True(player.needRefreshGold && player.needRefreshDiamond && player.needRefreshLive);
        Assert.Equal(0.1f, player.GetCurCannonLevelInfo().GetSkillValueDic()[1], 3);
    }

    [Fact]
    public void StagesCountStarsAndMoveTheFurthestStageOn()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        Assert.Equal(1, player.MaxChapterId);
        Assert.Equal(0, player.MaxStageId);
        // Re-adding stage 1 with one star replaces its three, so the total is 1 + 2 = 3, and the
        // furthest stage and chapter follow stage 7 of chapter 2.
        player.AddPlayerStage(new PlayerStage { ChapterId = 1, StageId = 1, Star = 3, Gold = 10 });
        player.AddPlayerStage(new PlayerStage { ChapterId = 2, StageId = 7, Star = 2 });
        player.AddPlayerStage(new PlayerStage { ChapterId = 1, StageId = 1, Star = 1 });
        Assert.Equal(3, player.GetTotalStar());
        Assert.Equal(7, player.MaxStageId);
        Assert.Equal(2, player.MaxChapterId);
        Assert.Equal(2, player.GetPlayerStage(7).Star);
        // Stages are looked up by stage id; one never added gives null.
        Assert.Null(player.GetPlayerStage(8));
        player.GetPlayerDao().SaveData(player);
        Host.Restart();
        Assert.Equal(3, Player.Instance.GetTotalStar());
        Assert.Equal(7, Player.Instance.MaxStageId);
    }

    [Fact]
    public void LocalCallsKeepWhatTheyChange()
    {
        Host.FreshStart();
        Player player = Player.Instance;
        PlayerDAO dao = player.GetPlayerDao();
        // Each of these calls must survive the restart; the repeated friend-1 request is stored
        // only once.
        dao.DoneNewerGuide(player);
        dao.StarBonus(player, ResourcesMgr.Instance.StarList[1].ItemDic);
        dao.SendAddFriend(player, "friend-1");
        dao.SendAddFriend(player, "friend-1");
        dao.SendAddFriend(player, "friend-2");
        dao.ReceiveRankReward(player, 1);

        Host.Restart();
        Assert.True(Player.Instance.GuideDone);
        Assert.Equal(60, Player.Instance.GetDiamond());
        Assert.Equal(1, Player.Instance.GetPlayerItem(11).Amount);
        // Friend requests are kept in PlayerPrefs as one comma-joined string, and the rank reward
        // under its key with the rank appended.
        Assert.Equal("friend-1,friend-2", UnityEngine.PlayerPrefs.GetString(LocalPlayerDAOImpl.FriendRequestsKey));
        Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt(LocalPlayerDAOImpl.RankRewardsKey + 1, 0));
    }

    [Fact]
    public void ALifeSpentFromFullStartsTheClock()
    {
        Host.FreshStart();
        // Lives are full at 30 and the last update is two hours old when the level is started.
        Player.Instance.LiveUpdateTime = System.DateTime.Now.AddHours(-2);
        Host.Capture(() =>
        {
            Scenes.Register();
            Engine.LoadScene("ChapterChooseScene");
            // The empty entry marks a pause of three seconds of frames, a restart and loading the
            // main scene; the paths after it close the tutorial and open the life dialog, whose
            // count of 29 rather than 30 shows the old two hours did not count as recovery time.
            foreach (string path in new[] { "Camera/Panel/Chapter1", "LevelChooseMap/Level1", "BackgroundCamera/FighterPreparedPanel/PlayButton", "", "Camera/Panel/TutorialModule/CloseButton", "Camera/Panel/Top/LiveButton" })
            {
                Program.Frames(0.1f);
                if (path == "") { Program.Frames(3f); Host.Restart(); Engine.LoadScene("MainScene"); }
                else GameObject.Find("UIRoot/" + path).SendMessage("OnClick");
            }
            Program.Frames(1f);
        });
        Assert.Equal("29", GameObject.Find("UIRoot/Camera/Panel/CenterAnchor/Shop/BuyLiveDialog/Lives").GetComponent<UILabel>().text);
    }
}
