// The main scene's friends and rankings: the dialog and the spinner, the main module (friend list
// tabs, the two friend lists, the add-friend box) and the rank reward module (the ranking list,
// the cup and finalist reward screens).
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A vertical list clipped to 100 x 300 at the panel's centre, with a Grid under it.</summary>
    static T ScrollList<T>(Transform parent) where T : UIScrollView
    {
        // Puts a soft clipping panel, centred at (0, 0) and 100 wide by 300 tall, on the same
        // object as the scroll view. Callers reach the Grid child through transform.Find("Grid").
        GameObject go = Child(parent, "ScrollView");
        UIPanel clip = go.AddComponent<UIPanel>();
        clip.clipping = UIPanel.ClippingStyle.SoftClip;
        clip.baseClipRegion = new Vector4(0f, 0f, 100f, 300f);
        T scrollView = go.AddComponent<T>();
        scrollView.movement = UIScrollView.Movement.Vertical;
        Child(go.transform, "Grid");
        return scrollView;
    }

    /// <summary>A friend list: CellMgr over a better scroll view and a better grid, with the row to copy.</summary>
    static CellMgr FriendList(Transform parent, string name, Cell row, params string[] parts)
    {
        // The caller creates the row at the root; here it is moved under the CellMgr.
        CellMgr cells = Child(parent, name).AddComponent<CellMgr>();
        cells.scrollView = ScrollList<UIBetterScrollView>(cells.transform);
        cells.grid = cells.scrollView.transform.Find("Grid").gameObject.AddComponent<UIBetterGrid>();
        row.transform.parent = cells.transform;
        // Parts whose names end in "Label" become empty labels and all others become sprites; for
        // example "NameLabel" gives a label and "Head" gives a sprite.
        foreach (string part in parts)
        {
            if (part.EndsWith("Label")) Label(row.transform, part, "");
            else Sprite(row.transform, part);
        }
        // The row is switched off and kept in cell as the template the list copies, so it never
        // shows itself.
        row.gameObject.SetActive(false);
        cells.cell = row;
        return cells;
    }

    /// <summary>
    /// A tab is a button that also carries FriendModeButtonScript, with both state sprites and a
    /// day label and week label that hold the same text.
    /// </summary>
    static FriendModeButtonScript Tab(Transform parent, string name, string text, EventDelegate.Callback onClick)
    {
        FriendModeButtonScript tab = Button(parent, name, onClick).gameObject.AddComponent<FriendModeButtonScript>();
        tab.choiceSprite = Sprite(tab.transform, "Choice");
        tab.unchoiceSprite = Sprite(tab.transform, "Unchoice");
        tab.dayLabel = Label(tab.transform, "DayLabel", text);
        tab.weekLabel = Label(tab.transform, "WeekLabel", text);
        return tab;
    }

    /// <summary>
    /// The dialog and the spinner are built first because the add-friend box, the ranking list and
    /// both reward screens hold references to them. Both start inactive.
    /// </summary>
    static void FriendsMainScene(MainSceneScript main)
    {
        Transform panel = main.transform;
        Dialog dialog = Child(panel, "Dialog").AddComponent<Dialog>();
        dialog.messageLabel = Label(dialog.transform, "Message", "");
        Button(dialog.transform, "OKButton", dialog.OK);
        dialog.cancelButton = Button(dialog.transform, "CancelButton", dialog.Cancel).gameObject;
        dialog.gameObject.SetActive(false);
        Load load = Child(panel, "Load").AddComponent<Load>();
        load.tipLabel = Label(load.transform, "Tip", "");
        load.gameObject.SetActive(false);

        // The main module goes in the modules slot at Module.Main. Its frame is a sibling object
        // under the panel, with its own UIPanel, and the tabs call FriendPanel's show methods.
        MainModuleScript mainModule = Child(panel, "MainModule").AddComponent<MainModuleScript>();
        main.modules[(int)Module.Main] = mainModule;
        GameObject frame = Child(panel, "MainModuleFrame");
        mainModule.mainModuleFrame = frame;
        mainModule.mainFramePanel = frame.AddComponent<UIPanel>();
        FriendPanel friends = Child(frame.transform, "FriendPanel").AddComponent<FriendPanel>();
        friends.mainModule = mainModule;
        mainModule.sportFriendModeButton = Tab(frame.transform, "SportTab", "运动会", friends.ShowSportFriends);
        mainModule.playerFriendModeButton = Tab(frame.transform, "PlayerTab", "好友", friends.ShowPlayerFriends);
        friends.sportCellMgr = FriendList(friends.transform, "SportList", Child(null, "Row").AddComponent<LevelFriendCell>(),
            "Medal", "Head", "NameLabel", "ScoreLabel", "PlaceLabel");
        // The star row gets its ButtonMark child with the "Gou" sprite before FriendList adds the
        // listed parts, so that child comes first under the row.
        FriendStarCell starRow = Child(null, "Row").AddComponent<FriendStarCell>();
        Sprite(Child(starRow.transform, "ButtonMark").transform, "Gou");
        friends.playerCellMgr = FriendList(friends.transform, "PlayerList", starRow,
            "Medal", "Head", "Frame", "NameLabel", "StageLabel", "StarLabel", "PlaceLabel");

        Button(frame.transform, "AddFriendButton", mainModule.OpenAddFriend);
        AddFriendScript addFriend = Child(frame.transform, "AddFriend").AddComponent<AddFriendScript>();
        // The input's label child is where Program's type command writes its text. The whole box
        // stays inactive until OpenAddFriend is called.
        addFriend.input = Child(addFriend.transform, "Input").AddComponent<UIInput>();
        addFriend.input.label = Label(addFriend.input.transform, "Label", "");
        addFriend.gameIdLabel = Label(addFriend.transform, "GameId", "");
        Button(addFriend.transform, "SendButton", addFriend.Send);
        Button(addFriend.transform, "CloseButton", addFriend.Close);
        addFriend.dialog = dialog;
        addFriend.load = load;
        addFriend.gameObject.SetActive(false);
        mainModule.addFriendScript = addFriend;

        WeekRankRewardModuleScript reward = Child(panel, "WeekRankRewardModule").AddComponent<WeekRankRewardModuleScript>();
        main.modules[(int)Module.WeekRankReward] = reward;
        // These lookups find the Top bar's scripts that MainScene adds before it calls this
        // method. Called earlier, they would find nothing.
        reward.goldInfo = panel.GetComponentInChildren<GoldInfosScript>();
        reward.diamondInfo = panel.GetComponentInChildren<DiamondInfosScript>();
        GameObject list = Child(reward.transform, "RankList");
        // The ScoreRankInfoMgr sits on the ReceiveButton object, and its gameObj is the RankList
        // parent above it.
        ScoreRankInfoMgr ranks = Child(list.transform, "ReceiveButton").AddComponent<ScoreRankInfoMgr>();
        reward.scoreRankInfoMgr = ranks;
        ranks.gameObj = list;
        ranks.mainSecenScript = main;
        ranks.dialog = dialog;
        ranks.load = load;
        ranks.titleLabel = Label(list.transform, "Title", "");
        ranks.scrollView = ScrollList<UISelfScrollView>(list.transform);
        // The ranking grid stacks rows vertically, 100 units apart.
        ranks.grid = ranks.scrollView.transform.Find("Grid").gameObject.AddComponent<UIGrid>();
        ranks.grid.arrangement = UIGrid.Arrangement.Vertical;
        ranks.grid.cellHeight = 100f;
        // The ScoreRankInfo row is an inactive template with its medal, rank, name, head, score,
        // cannon and bottom parts.
        ScoreRankInfo row = Child(list.transform, "Row").AddComponent<ScoreRankInfo>();
        row.medalSprite = Sprite(row.transform, "Medal");
        row.rankLabel = Label(row.transform, "Rank", "");
        row.nameLabel = Label(row.transform, "Name", "");
        row.headSprite = Sprite(row.transform, "Head");
        row.scoreLabel = Label(row.transform, "Score", "");
        row.cannonSprite = Sprite(row.transform, "Cannon");
        row.cannonLevelLabel = Label(row.transform, "CannonLevel", "");
        row.bottom = Sprite(row.transform, "Bottom");
        row.gameObject.SetActive(false);
        ranks.scoreRankInfo = row;

        CupRewardScript cup = Child(reward.transform, "CupReward").AddComponent<CupRewardScript>();
        cup.cupSprite = Sprite(cup.transform, "Cup");
        cup.fontSprite = Sprite(cup.transform, "Font");
        cup.tipLabel = Label(cup.transform, "Tip", "");
        cup.rewardLabel = Label(cup.transform, "Reward", "");
        Button(cup.transform, "ShareButton", cup.ShareButton);
        FinalistRewardScript finalist = Child(reward.transform, "FinalistReward").AddComponent<FinalistRewardScript>();
        finalist.rankLabel = Label(finalist.transform, "Rank", "");
        finalist.rewardLabel = Label(finalist.transform, "Reward", "");
        finalist.sprite = Sprite(finalist.transform, "Sprite");
        // Both reward screens share the main script, the ranking manager, the dialog and the
        // spinner, and the ranking manager points back to both screens.
        cup.mainSceneScript = finalist.mainSceneScript = main;
        cup.scoreRankInfoMgr = finalist.scoreRankInfoMgr = ranks;
        cup.dialog = finalist.dialog = dialog;
        cup.load = finalist.load = load;
        ranks.cupReward = cup;
        ranks.finalistReward = finalist;
        cup.gameObject.SetActive(false);
        finalist.gameObject.SetActive(false);
        // The module is switched off last, after its inactive children are wired.
        reward.gameObject.SetActive(false);
    }
}
