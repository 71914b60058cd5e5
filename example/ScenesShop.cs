// The main scene's shop part: the shop module with its tabs and list, the gold shop, the
// buy-lives, gift-pack, bag and star-bonus dialogs, the top bar's buttons and badges, and the
// reward dialog's prefab ("Prefabs/BonusDialog"), each under the path its scripts look it up by.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Makes a new child named name under parent, adds a UISprite to it and sets its sprite name.
    /// It returns the sprite so that callers can store it in a script field in the same expression.
    /// </summary>
    static UISprite Sprite(Transform parent, string name, string spriteName = "")
    {
        UISprite sprite = Child(parent, name).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>
    /// Hides go and hands it back, so a hide can sit inside an assignment or a chain, as in
    /// Inactive(Child(...)).transform or Inactive(Child(...)).AddComponent&lt;...&gt;(). Parts and
    /// fields can still be added to the object after it is hidden.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>The reward dialog: a row template and the button that closes it.</summary>
    static BonusDialog BonusDialog(Transform parent)
    {
        // The dialog is filled while active and hidden last. It is built both for the prefab
        // registered below (parent null) and under PlatformPay in MainSceneTitleParts.
        BonusDialog bonus = Child(parent, "BonusDialog").AddComponent<BonusDialog>();
        bonus.itemPre = Label(bonus.transform, "Item", "");
        Button(bonus.transform, "OkButton", bonus.Close);
        Inactive(bonus.gameObject);
        return bonus;
    }

    static void Shop(Transform panel, MainSceneScript main)
    {
        // Each load of "Prefabs/BonusDialog" is served by this lambda, which builds a dialog with
        // no parent. The registration is repeated on every call to Shop.
        Engine.RegisterPrefab("Prefabs/BonusDialog", () => BonusDialog(null).gameObject);
        // This one atlas gives a 100x100 entry to each space-separated name below. The bag slots
        // (362) and the daily bonus (413) use it, so any image their scripts pick by name has to
        // be listed here.
        UIAtlas atlas = Child(panel, "Atlas").AddComponent<UIAtlas>();
        foreach (string img in ("gold diamond live skill_1 skill_2 skill_9 skill_17 skill_time skill_21 skill_22 skill_23 skill_24 skill_25 skill_26 "
            + "skill_27 skill_28 skill_29 star_gift_1 star_gift_2 star_gift_3 cannon_2 cannon_3 gift_60 gift_61 gift_62 gift_63 gift_64 gift_65").Split(' '))
            atlas.spriteList.Add(new UISpriteData { name = img, width = 100, height = 100 });
        // CenterAnchor is made as a direct child of panel. SettingMenu later finds it with
        // main.transform.Find("CenterAnchor"), which only searches main's direct children.
        Transform center = Child(panel, "CenterAnchor").transform;
        Transform shop = Child(center, "Shop").transform;

        // The shop module: three tabs and the list of the chosen tab's goods.
        BuyModuleScript buy = Child(panel, "BuyModule").AddComponent<BuyModuleScript>();
        // The module is stored at the Module.Buy index. The top bar's ShopButton (390) opens it
        // through main.OpenModule(Module.Buy, null).
        main.modules[(int)Module.Buy] = buy;
        Button(buy.transform, "CloseButton", buy.Close);
        buy.titleMgr = Child(buy.transform, "Titles").AddComponent<TitleMgr>();
        // Each tab is made under the Titles object just created and gets a reference back to buy,
        // so Tab needs buy.titleMgr to be set first.
        buy.titleMgr.liveButton = Tab(buy, "LiveTab", "体力");
        buy.titleMgr.goldButton = Tab(buy, "GoldTab", "金币");
        buy.titleMgr.diamondButton = Tab(buy, "DiamondTab", "钻石");
        // Here the ScrollView object carries both the UIPanel and the UIScrollView, and the Grid
        // and the row template sit under it.
        ItemInfoMgr list = buy.itemInfoMgr = Child(buy.transform, "List").AddComponent<ItemInfoMgr>();
        list.panel = Child(list.transform, "ScrollView").AddComponent<UIPanel>();
        list.scrollView = list.panel.gameObject.AddComponent<UIScrollView>();
        list.grid = Child(list.panel.transform, "Grid").AddComponent<UIGrid>();
        // The chained assignment gives the list and the module the same row template object.
        list.itemInfoObj = buy.itemInfoObj = Row<ItemInfo>(list.panel.transform).gameObject;
        // The module is hidden only after all its parts exist, so it starts the scene hidden.
        Inactive(buy.gameObject);

        // The gold shop: its list of gold goods, with a reward dialog of its own (from the prefab).
        GoldShop goldShop = Child(shop, "GoldShop").AddComponent<GoldShop>();
        // The gold list copies the buy list's layout (ScrollView, Grid, Row) but has no
        // UIScrollView.
        GoldItemMgr goldList = goldShop.goldItemMgr = Child(goldShop.transform, "GoldList").AddComponent<GoldItemMgr>();
        goldList.panel = Child(goldList.transform, "ScrollView").AddComponent<UIPanel>();
        goldList.grid = Child(goldList.panel.transform, "Grid").AddComponent<UIGrid>();
        // Row<GoldItem> compiles only because GoldItem derives from ItemInfo, the constraint on
        // Row.
        goldList.goldItemPar = Row<GoldItem>(goldList.panel.transform).gameObject;
        Button(goldList.transform, "CloseButton", goldList.Close);
        // Only the gold list is hidden here; the GoldShop object itself stays active.
        Inactive(goldList.gameObject);

        // The buy-lives dialog.
        BuyLiveDialog buyLive = Child(shop, "BuyLiveDialog").AddComponent<BuyLiveDialog>();
        buyLive.liveLabel = Label(buyLive.transform, "Lives", "");
        // The field holds the BuyLiveTimeLabel added to the label's object, not the UILabel that
        // Label returns.
        buyLive.timeLabel = Label(buyLive.transform, "Time", "").gameObject.AddComponent<BuyLiveTimeLabel>();
        // fullObj is the label's whole GameObject, with fixed text, so the script can show or hide
        // it as a unit.
        buyLive.fullObj = Label(buyLive.transform, "Full", "体力已满").gameObject;
        Button(buyLive.transform, "CloseButton", buyLive.Close);
        // The dialog starts hidden; the top bar's LiveButton (391) calls buyLive.Open.
        Inactive(buyLive.gameObject);

        // The gift-pack dialog, and the main menu's gift-pack button that opens it on pack 55.
        SureBuyDialog sureBuy = Child(shop, "SureBuyDialog").AddComponent<SureBuyDialog>();
        // The tween sits on the dialog's own object, so it moves the whole dialog.
        sureBuy.mTween = sureBuy.gameObject.AddComponent<TweenPosition>();
        sureBuy.boxSpr = Sprite(sureBuy.transform, "Box", "");
        sureBuy.nameLabel = Label(sureBuy.transform, "Name", "");
        sureBuy.itemLabel = Label(sureBuy.transform, "Items", "");
        sureBuy.oriPriceLabel = Label(sureBuy.transform, "OriPrice", "");
        sureBuy.priceLabel = Label(sureBuy.transform, "Price", "");
        Button(sureBuy.transform, "BuyButton", sureBuy.BuyPack);
        Button(sureBuy.transform, "CloseButton", sureBuy.OnClose);
        // The dialog stays hidden until GiftPackButton (393) activates it.
        Inactive(sureBuy.gameObject);

        // The bag: a slot template, the item popup the slots share, and the grid they go in.
        BagMgr bag = Child(center, "Bag").AddComponent<BagMgr>();
        // The Bag object with BagMgr stays active. Only its Body is hidden, and every part of the
        // bag is made under that Body.
        Transform bagBody = Inactive(Child(bag.transform, "Body")).transform;
        bag.grid = Child(bagBody, "Grid");
        PropInfo propInfo = Child(bagBody, "PropInfo").AddComponent<PropInfo>();
        propInfo.nameLabel = Label(propInfo.transform, "Name", "");
        propInfo.infoLabel = Label(propInfo.transform, "Info", "");
        Button(propInfo.transform, "SureButton", propInfo.Sure);
        // The chained assignment makes the stored template and the local prop the same component.
        Prop prop = bag.propPre = Child(bagBody, "Prop").AddComponent<Prop>();
        prop.propSprite = Sprite(prop.transform, "Sprite", "");
        prop.propSprite.atlas = atlas;
        prop.propNumber = Label(prop.transform, "Number", "");
        prop.boxCollider = prop.gameObject.AddComponent<BoxCollider>();
        prop.bgObj = Child(prop.transform, "Bg");
        prop.propInfo = propInfo;
        // A tap on the slot calls prop.OpenPropInfo through an NGUI EventDelegate. The BoxCollider
        // added at 364 is what the button is hit on.
        prop.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(prop.OpenPropInfo));
        Button(bagBody, "CloseButton", bag.CloseBag);

        // The star bonus: the tier's stars, its rewards (tiles from a prefab), the claim button.
        StarsBonusMgr stars = Child(center, "StarsBonus").AddComponent<StarsBonusMgr>();
        // This follows the same split as the bag: StarsBonusMgr stays on an active object and its
        // contents sit under a hidden Body.
        Transform starsBody = Inactive(Child(stars.transform, "Body")).transform;
        stars.titleLabel = Label(starsBody, "Title", "");
        stars.surplusLabel = Label(starsBody, "Surplus", "");
        stars.tipLabel = Label(starsBody, "Tip", "星星奖励已全部领取");
        // The "all claimed" tip has fixed text and starts hidden inside the already hidden Body.
        Inactive(stars.tipLabel.gameObject);
        stars.titleSprite = Sprite(starsBody, "TitleSprite", "star");
        stars.grid = Child(starsBody, "Grid").AddComponent<UIGrid>();
        // The tile builder must be registered before the Resources.Load on the next line. The
        // StarBonus taken from the loaded object is the template for the reward tiles.
        Engine.RegisterPrefab("Prefabs/StarBonus", StarBonusTile);
        stars.bonusPre = ((GameObject)Resources.Load("Prefabs/StarBonus")).GetComponent<StarBonus>();
        // The returned UIButton's object also receives the button's UISprite and the Move child
        // with ButtonAnimation.
        stars.getButton = Button(starsBody, "GetButton", stars.GetButton);
        stars.buttonSprite = stars.getButton.gameObject.AddComponent<UISprite>();
        stars.buttonMoveSprite = Sprite(stars.getButton.transform, "Move", "");
        stars.buttonMoveSprite.gameObject.AddComponent<ButtonAnimation>();
        Button(starsBody, "CloseButton", stars.Close);

        // The top bar: the buttons that open these, the star tip, and the mail and task badges
        // (the task button itself is the network part's).
        Transform top = panel.Find("Top");
        Button(top, "ShopButton", () => main.OpenModule(Module.Buy, null));
        Button(top, "LiveButton", buyLive.Open);
        Button(top, "BagButton", bag.OpenBag);
        // The order matters: the dialog is activated first, then SetUp(55) runs on the now-active
        // dialog.
        Button(top, "GiftPackButton", () => { sureBuy.gameObject.SetActive(true); sureBuy.SetUp(55); });
        UIButton starButton = Button(top, "StarButton", stars.Open);
        UISprite tip = Sprite(starButton.transform, "Tip", "red_point");
        // The Blinker receives the same tip sprite it sits on, and the tip starts hidden.
        tip.gameObject.AddComponent<Blinker>().spr = tip;
        Inactive(tip.gameObject);
        // The mail and reward badges have the same shape: a red_point background and a count
        // label.
        MailAmountScript mail = Child(top, "Mail").AddComponent<MailAmountScript>();
        mail.background = Sprite(mail.transform, "Background", "red_point");
        mail.label = Label(mail.transform, "Count", "");
        RewardAmountScript reward = Child(top, "Reward").AddComponent<RewardAmountScript>();
        reward.background = Sprite(reward.transform, "Background", "red_point");
        reward.label = Label(reward.transform, "Count", "");
        Child(top, "Gift").AddComponent<GiftAnimScript>();

        // Panels whose scripts show what they are given: the daily login week, a skill's info,
        // a role's stars and a clock.
        Transform daily = Inactive(Child(center, "DailyLogin")).transform;
        // Builds seven day cells, Day0 to Day6, each filled in place by DailyItem.
        for (int i = 0; i < 7; i++)
            DailyItem(Child(daily, "Day" + i).transform);
        EverydayBonus everyday = Child(daily, "Bonus").AddComponent<EverydayBonus>();
        everyday.sprite = Sprite(everyday.transform, "Sprite", "");
        everyday.sprite.atlas = atlas;
        everyday.numberLabel = Label(everyday.transform, "Number", "");
        everyday.nameLabel = Label(everyday.transform, "Name", "");
        // Inactive returns the hidden GameObject, so the panel's script is added directly onto it.
        SkillInfos skillInfos = Inactive(Child(center, "SkillInfo")).AddComponent<SkillInfos>();
        skillInfos.skillSprite = Sprite(skillInfos.transform, "Sprite", "");
        skillInfos.nameLabel = Label(skillInfos.transform, "Name", "");
        skillInfos.infoLabel = Label(skillInfos.transform, "Info", "");
        RoleStarShower role = Inactive(Child(center, "RoleStars")).AddComponent<RoleStarShower>();
        // Holds five star sprites, Star0 to Star4.
        role.stars = new UISprite[5];
        for (int i = 0; i < 5; i++)
            role.stars[i] = Sprite(role.transform, "Star" + i, "");
        // The clock has one minutes digit sprite and two seconds digit sprites.
        ClockScript clock = Inactive(Child(center, "Clock")).AddComponent<ClockScript>();
        clock.minutesSprite = Sprite(clock.transform, "Minutes", "");
        clock.seconds1Sprite = Sprite(clock.transform, "Seconds1", "");
        clock.seconds2Sprite = Sprite(clock.transform, "Seconds2", "");
    }

    /// <summary>
    /// Each tab has a sprite for the chosen state (tab_on) and one for the unchosen state
    /// (tab_off), plus two labels that both carry text.
    /// </summary>
    static BuyModuleTitleButtonScript Tab(BuyModuleScript buy, string name, string text)
    {
        BuyModuleTitleButtonScript tab = Child(buy.titleMgr.transform, name).AddComponent<BuyModuleTitleButtonScript>();
        tab.buyModuleScript = buy;
        // The tab's UIButton goes on the tab's own object, not on a child.
        tab.button = tab.gameObject.AddComponent<UIButton>();
        tab.choiceBackground = Sprite(tab.transform, "Choice", "tab_on");
        tab.unchoiceBackground = Sprite(tab.transform, "Unchoice", "tab_off");
        tab.choiceLabel = Label(tab.transform, "ChoiceLabel", text);
        tab.unchoiceLabel = Label(tab.transform, "UnchoiceLabel", text);
        return tab;
    }

    /// <summary>A shop row template: the goods' name and price and its buy button.</summary>
    static T Row<T>(Transform parent) where T : ItemInfo
    {
        // Row is generic so the buy list (ItemInfo) and the gold list (GoldItem) share one layout.
        // The ItemInfo constraint is what allows nameLabel, priceLabel and Buy to be used on T.
        T row = Child(parent, "Row").AddComponent<T>();
        row.nameLabel = Label(row.transform, "Name", "");
        row.priceLabel = Label(row.transform, "Price", "");
        Button(row.transform, "BuyButton", row.Buy);
        return row;
    }

    static GameObject StarBonusTile()
    {
        // Unlike the other parts here, the tile is a new root object with no parent, since it only
        // serves as a prefab.
        StarBonus tile = new GameObject("StarBonus").AddComponent<StarBonus>();
        tile.sprite = Sprite(tile.transform, "Sprite", "");
        tile.numberLabel = Label(tile.transform, "Number", "");
        tile.nameLabel = Label(tile.transform, "Name", "");
        return tile.gameObject;
    }

    static void DailyItem(Transform day)
    {
        // The DailyItem goes on the existing day object rather than a new child.
        DailyItem item = day.gameObject.AddComponent<DailyItem>();
        item.receiveSprite = Sprite(day, "Received", "dailyLogin_received");
        item.offSprite = Sprite(day, "Off", "dailyLogin_off");
        item.daySprite = Sprite(day, "Day", "");
        // Each day has two slots; index 0 and index 1 line up across the bubble, item and amount
        // arrays.
        item.paopaoSprite = new[] { Sprite(day, "Bubble0", "paopao"), Sprite(day, "Bubble1", "paopao") };
        item.itemSprite = new[] { Sprite(day, "Item0", ""), Sprite(day, "Item1", "") };
        item.amountLabel = new[] { Label(day, "Amount0", ""), Label(day, "Amount1", "") };
    }
}
