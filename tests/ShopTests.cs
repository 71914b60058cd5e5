/*
 * Exercises the main scene's UI by tapping GameObject paths: shop tabs, the gift pack, top bar
 * labels, daily tasks, life recovery, the bag, star tiers, popup locking, a paid diamond purchase
 * and several panels' SetUp methods. Each test starts from MainScene, which resets the host, loads
 * the scene and closes the tutorial prompt. Tap sends OnClick, runs a second of frames and waits
 * for requests, so assertions made after it see the UI once the click has been handled. Text,
 * Shown, Rows and Bonus read what is on screen, and the path constants feed both them and Tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Path prefixes under the scene's panel; each later constant builds on Panel.
    /// </summary>
    const string Panel = "UIRoot/Camera/Panel/", Top = Panel + "Top/", Tabs = Panel + "BuyModule/Titles/";
    const string Shop = Panel + "CenterAnchor/Shop/", Bag = Panel + "CenterAnchor/Bag/Body/";
    const string Stars = Panel + "CenterAnchor/StarsBonus/Body/";

    /// <summary>The main scene as the start builds it, for a new player who closes the tutorial prompt.</summary>
    static Player MainScene()
    {
        Host.FreshStart();
        Scenes.Register();
        Engine.LoadScene("MainScene");
        Program.Frames(1f);
        Tap(Panel + "TutorialModule/CloseButton");
        return Player.Instance;
    }

    static void Tap(string path)
    {
        // DontRequireReceiver lets a tap on an object without an OnClick handler pass silently;
        // the frames and AwaitRequests then let the click's effects finish before the caller
        // asserts.
        GameObject.Find(path).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        Program.Frames(1f);
        Host.AwaitRequests();
    }

    static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        // Gives null for a missing object so tests can assert a label is gone; a found object
        // without a UILabel throws.
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    static List<T> Shown<T>() where T : Component
    {
        // Only components whose object is active in the hierarchy count, so hidden panels and
        // everything under them are left out.
        return UnityEngine.Object.FindSceneObjectsOfType(typeof(T)).Cast<T>().Where(c => c.gameObject.activeInHierarchy).ToList();
    }

    static IEnumerable<string> Bonus()
    {
        // Bonus dialog entries are the active labels named Item(Clone).
        return Shown<UILabel>().Where(l => l.name == "Item(Clone)").Select(l => l.text);
    }

    static string[] Rows<T>() where T : ItemInfo
    {
        // The exact type check drops subclasses, so Rows<ItemInfo>() leaves out rows whose
        // component derives from ItemInfo.
        return Shown<T>().Where(r => r.GetType() == typeof(T)).Select(r => r.nameLabel.text).ToArray();
    }

    [Fact]
    public void EachShopTabListsItsKindOfGoodsOnce()
    {
        MainScene();
        Tap(Top + "ShopButton");
        Tap(Tabs + "GoldTab");
        Assert.Equal(new[] { "1000金币", "5000金币" }, Rows<ItemInfo>());
        ItemInfoMgr list = GameObject.Find(Panel + "BuyModule/List").GetComponent<ItemInfoMgr>();
        // Destroying and reloading the gold list must not duplicate its rows: the same two names
        // appear once each.
        list.DestoryItemInfoList();
        Program.Frames(0.1f);
        list.LoadItemInfoList(ItemType.Gold);
        Program.Frames(0.1f);
        Assert.Equal(new[] { "1000金币", "5000金币" }, Rows<ItemInfo>());
        Tap(Tabs + "DiamondTab");
        Assert.Equal(new[] { "60钻石", "300钻石" }, Rows<ItemInfo>());
        // Tapping the active tab again leaves its list as it was, and only the chosen tab shows
        // its Choice marker.
        Tap(Tabs + "LiveTab");
        Tap(Tabs + "LiveTab");
        Assert.Equal(new[] { "5点体力", "30点体力" }, Rows<ItemInfo>());
        Assert.NotNull(GameObject.Find(Tabs + "LiveTab/Choice"));
        Assert.Null(GameObject.Find(Tabs + "DiamondTab/Choice"));
    }

    [Fact]
    public void AGiftPackTakesDiamondsOnlyWhenThereAreEnough()
    {
        Player player = MainScene();
        Tap(Top + "GiftPackButton");
        Assert.Equal("超值礼包", Text(Shop + "SureBuyDialog/Name"));
        Assert.Equal("冻结x3  火焰x3  瞄准x1", Text(Shop + "SureBuyDialog/Items"));
        // With the starting 50 diamonds the pack is refused: diamonds stay at 50, no item is added
        // and the gold goods rows are shown.
        Tap(Shop + "SureBuyDialog/BuyButton");
        Assert.Equal(50, player.GetDiamond());
        Assert.Null(player.GetPlayerItem(61));
        Assert.Equal(new[] { "1000金币", "5000金币" }, Rows<GoldItem>());

        // With 70 diamonds the buy goes through and 10 remain, a price of 60; item 61 itself is
        // not kept but its contents are granted, three of item 11 among them, and the dialog
        // closes.
        player.AddDiamond(20);
        Tap(Shop + "SureBuyDialog/BuyButton");
        Assert.Equal(10, player.GetDiamond());
        Assert.Equal("10", Text(Top + "Diamond"));
        Assert.Null(player.GetPlayerItem(61));
        Assert.Equal(3, player.GetPlayerItem(11).Amount);
        Assert.Equal(new[] { "冻结 x3", "火焰 x3", "瞄准 x1" }, Bonus());
        Assert.Null(GameObject.Find(Shop + "SureBuyDialog"));
    }

    [Fact]
    public void TopBarLabelsFollowThePlayersFlags()
    {
        Player player = MainScene();
        Assert.Null(GameObject.Find(Top + "Mail/Count"));
        Assert.Null(GameObject.Find(Top + "Reward/Count"));
        // The top bar picks these up on the next frames: gold shows 1000 + 500, mail shows 3 and
        // the reward badge counts task 3 as one.
        player.AddGold(500);
        player.mailCount = 3;
        player.updateMailCount = true;
        player.playerTaskDict[3] = new PlayerTask { TaskId = 3, Progress = 30 };
        player.updateTaskCount = true;
        Program.Frames(0.1f);
        Assert.Equal("1500", Text(Top + "Gold"));
        Assert.Equal("3", Text(Top + "Mail/Count"));
        Assert.Equal("1", Text(Top + "Reward/Count"));
        // A GoldLabelRefresh broadcast writes its number straight into the gold label, whatever
        // the balance is.
        Messenger<int>.Broadcast("GoldLabelRefresh", 42);
        Assert.Equal("42", Text(Top + "Gold"));
        // A mail count of 0 removes the count badge.
        player.mailCount = 0;
        player.updateMailCount = true;
        Program.Frames(0.1f);
        Assert.Null(GameObject.Find(Top + "Mail/Count"));
    }

    [Fact]
    public void DailyTasksCountOnceTheirActivenessAddsUp()
    {
        Player player = MainScene();
        // Task 1 at progress 2 with task 2 untouched counts nothing; one more point on task 1
        // brings the count and the badge to 1.
        player.playerTaskDict[1] = new PlayerTask { TaskId = 1, Progress = 2 };
        player.playerTaskDict[2] = new PlayerTask { TaskId = 2 };
        player.updateTaskCount = true;
        Program.Frames(0.1f);
        Assert.Equal(0, player.taskCount);
        player.playerTaskDict[1].Progress = 3;
        player.updateTaskCount = true;
        Program.Frames(0.1f);
        Assert.Equal(1, player.taskCount);
        Assert.Equal("1", Text(Top + "Reward/Count"));
    }

    [Fact]
    public void LivesComeBackOnePerCooldownUpToTheCap()
    {
        Player player = MainScene();
        // Twenty lives and 12 minutes since the last update: at one life per 300 seconds two come
        // back, giving 22, with 120 seconds toward the next, so the time to full is 8 × 300 − 120
        // = 2280 seconds, checked with a few seconds' slack.
        player.AddLive(-10);
        player.LiveUpdateTime = DateTime.Now.AddMinutes(-12);
        Tap(Top + "LiveButton");
        Assert.Equal(22, player.Live);
        Assert.Equal("22", Text(Shop + "BuyLiveDialog/Lives"));
        TimeSpan left = TimeSpan.Parse(Text(Shop + "BuyLiveDialog/Time"));
        Assert.InRange(left.TotalSeconds, 8 * 300 - 125, 8 * 300 - 118);
        Assert.Null(GameObject.Find(Shop + "BuyLiveDialog/Full"));

        // Two hours covers far more than the 8 missing lives, yet the count stops at 30 and the
        // Full marker appears.
        player.LiveUpdateTime = DateTime.Now.AddHours(-2);
        Program.Frames(1f);
        Assert.Equal(30, player.Live);
        Assert.Equal("30", Text(Shop + "BuyLiveDialog/Lives"));
        Assert.NotNull(GameObject.Find(Shop + "BuyLiveDialog/Full"));
    }

    [Fact]
    public void TheBagShowsEachItemAndItsInfo()
    {
        Player player = MainScene();
        // Item 10 beside the starting two of item 21 fills two of the 16 slots; only those two
        // show a count.
        player.AddItem(10, 3);
        Tap(Top + "BagButton");
        List<Prop> slots = Shown<Prop>();
        Assert.Equal(16, slots.Count);
        Assert.Equal(new[] { "x 2", "x 3" }, slots.Where(s => s.propNumber.gameObject.activeSelf).Select(s => s.propNumber.text));
        Tap(Bag + "Grid/Prop(Clone)");
        Assert.Equal("技能21", Text(Bag + "PropInfo/Name"));
    }

    [Fact]
    public void AFullBagFillsEverySlot()
    {
        Player player = MainScene();
        // These 16 ids plus the starting item 21 are more items than the 16 slots, so every slot
        // shows a count.
        foreach (int id in new[] { 10, 11, 12, 17, 33, 22, 23, 24, 25, 26, 27, 28, 29, 40, 41, 42 })
            player.AddItem(id, 1);
        Tap(Top + "BagButton");
        Assert.Equal(16, Shown<Prop>().Count(s => s.propNumber.gameObject.activeSelf));
    }

    /// <summary>
    /// Gives three stars to each of stages 1 to the given number in chapter 1; re-adding a stage
    /// replaces its record, so calling again does not double the total.
    /// </summary>
    static void AddStars(Player player, int stages)
    {
        for (int i = 1; i <= stages; i++)
            player.AddPlayerStage(new PlayerStage { ChapterId = 1, StageId = i, Star = 3 });
    }

    [Fact]
    public void AStarTierIsClaimedOnceThenTheNextIsOffered()
    {
        Player player = MainScene();
        // Five stages give 15 stars, enough for the 10-star tier; the second GetButton tap must
        // not claim it again, so gold rises once, by 500, and StarBonus records 10.
        AddStars(player, 5);
        Tap(Top + "StarButton");
        Assert.Equal("10", Text(Stars + "Title"));
        Assert.NotNull(GameObject.Find(Top + "StarButton/Tip"));
        Tap(Stars + "GetButton");
        Tap(Stars + "GetButton");
        Assert.Equal(1500, player.GetGold());
        Assert.Equal(10, player.StarBonus);
        Assert.Equal("金币 x500", Text("PlatformPay/BonusDialog/Item(Clone)"));
        Assert.Equal(new[] { "钻石 x 10", "小星星礼包 x 1" }, Shown<StarBonus>().Select(t => t.nameLabel.text + " " + t.numberLabel.text));
        // The next tier needs 20 stars, 5 more than the 15 held, and the tip on the star button is
        // gone.
        Assert.Equal("20", Text(Stars + "Title"));
        Assert.Equal("需要再收集5颗星星哦!", Text(Stars + "Surplus"));
        Assert.Null(GameObject.Find(Top + "StarButton/Tip"));

        // Seven stages give 21 stars; claiming the 20 tier shows diamonds and two skill items in
        // the bonus dialog while item 40 is not added to the bag.
        AddStars(player, 7);
        Tap(Stars + "CloseButton");
        Tap(Top + "StarButton");
        Tap(Stars + "GetButton");
        Assert.Equal(new[] { "钻石 x10", "冻结 x1", "火焰 x1" }, Bonus());
        Assert.Null(player.GetPlayerItem(40));
    }

    [Fact]
    public void StarTiersSayWhatIsMissingOrThatAllAreClaimed()
    {
        Player player = MainScene();
        Tap(Top + "StarButton");
        // With no stars all 10 of the first tier are missing, and no tip is shown.
        Assert.Equal("需要再收集10颗星星哦!", Text(Stars + "Surplus"));
        Assert.Null(GameObject.Find(Stars + "Tip"));
        // 30 stars with StarBonus already at 30 leaves nothing to claim: the tip appears and the
        // get button is gone.
        AddStars(player, 10);
        player.StarBonus = 30;
        Tap(Stars + "CloseButton");
        Tap(Top + "StarButton");
        Assert.NotNull(GameObject.Find(Stars + "Tip"));
        Assert.Null(GameObject.Find(Stars + "GetButton"));
    }

    [Fact]
    public void TheMapIsLockedWhileAnyPopupIsOpen()
    {
        Player player = MainScene();
        Tap(Top + "BagButton");
        Tap(Top + "StarButton");
        // The map stays locked until the last open popup closes, not when the first one does.
        Assert.False(player.isCanTap);
        Tap(Bag + "CloseButton");
        Assert.False(player.isCanTap);
        Tap(Stars + "CloseButton");
        Assert.True(player.isCanTap);
    }

    [Fact]
    public void APaidDiamondPurchaseClosesTheGoldShop()
    {
        Player player = MainScene();
        // The refused gift pack leaves the gold shop open; an unpaid diamond purchase then keeps
        // it open and the balance at 50.
        Tap(Top + "GiftPackButton");
        Tap(Shop + "SureBuyDialog/BuyButton");
        Tap(Top + "ShopButton");
        Tap(Tabs + "DiamondTab");
        const string Buy = Panel + "BuyModule/List/ScrollView/Grid(Clone)/Row(Clone)/BuyButton";
        Tap(Buy);
        Assert.Equal(50, player.GetDiamond());
        Assert.NotNull(GameObject.Find(Shop + "GoldShop/GoldList"));
        // Paid, 60 diamonds arrive, making 110, and the gold shop list closes; the flag is reset
        // even if the tap throws.
        AndroidJavaObject.PurchasesPaid = true;
        try { Tap(Buy); } finally { AndroidJavaObject.PurchasesPaid = false; }
        Assert.Equal(110, player.GetDiamond());
        Assert.Null(GameObject.Find(Shop + "GoldShop/GoldList"));
        Assert.Equal("钻石 x60", Text("PlatformPay/BonusDialog/Item(Clone)"));
    }

    [Fact]
    public void PanelsShowWhatTheyAreGiven()
    {
        MainScene();
        Transform center = GameObject.Find(Panel + "CenterAnchor").transform;
        DailyItem day = center.Find("DailyLogin/Day1").GetComponent<DailyItem>();
        // Daily login entry 1 shows gold and skill 21 with their amounts, only the second item
        // shows its bubble, and entry 1 uses the other-day sprite while entry 0 uses the today
        // sprite.
        day.SetUp(ResourcesMgr.Instance.DailyLoginList[1]);
        Assert.Equal(new[] { "gold", "skill_21" }, day.itemSprite.Select(s => s.spriteName));
        Assert.Equal(new[] { "x200", "x1" }, day.amountLabel.Select(l => l.text));
        Assert.Equal(new[] { false, true }, day.paopaoSprite.Select(s => s.gameObject.activeSelf));
        Assert.Equal("dailyLogin_otherday", day.daySprite.spriteName);
        day = center.Find("DailyLogin/Day0").GetComponent<DailyItem>();
        day.SetUp(ResourcesMgr.Instance.DailyLoginList[0]);
        Assert.Equal("dailyLogin_today", day.daySprite.spriteName);

        EverydayBonus bonus = center.Find("DailyLogin/Bonus").GetComponent<EverydayBonus>();
        bonus.ItemId = 21;
        bonus.Amount = 2;
        // EverydayBonus fills its labels from the ItemId and Amount set above once its panel is
        // active and frames have run.
        center.Find("DailyLogin").gameObject.SetActive(true);
        Program.Frames(0.1f);
        Assert.Equal(new[] { "技能21", "2", "skill_21" }, new[] { bonus.nameLabel.text, bonus.numberLabel.text, bonus.sprite.spriteName });

        SkillInfos skill = center.Find("SkillInfo").GetComponent<SkillInfos>();
        skill.SetUp("skill_1", "火球", "技能1的说明");
        Assert.Equal(new[] { "skill_1", "火球", "技能1的说明" }, new[] { skill.skillSprite.spriteName, skill.nameLabel.text, skill.infoLabel.text });
        RoleStarShower role = center.Find("RoleStars").GetComponent<RoleStarShower>();
        // Three of the five stars are lit and the last two are grey.
        role.ShowStars(3);
        Assert.Equal(new[] { "星级", "星级", "星级", "星级灰", "星级灰" }, role.stars.Select(s => s.spriteName));
        ClockScript clock = center.Find("Clock").GetComponent<ClockScript>();
        // 2 minutes 47 seconds becomes one minute digit and two second digits.
        clock.Refresh(2, 47);
        Assert.Equal(new[] { "2", "4", "7" }, new[] { clock.minutesSprite.spriteName, clock.seconds1Sprite.spriteName, clock.seconds2Sprite.spriteName });
    }
}
