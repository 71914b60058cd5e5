/*
 * Implements the player data access over the network: every public method fills a request
 * protobuf, serializes it, and passes it to SendMessage with a Command name. SendMessage wraps the
 * payload with the player's id, auth and sequence number, sends it to the login or game server,
 * waits for the reply with the same sequence number, and unwraps the inner bytes. Each caller then
 * deserializes its own response type and copies the server values into the Player. A failed send,
 * timeout or non-zero return code throws ResponseException from SendMessage, so no Player fields
 * are changed on failure. LoadData and SaveData do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Net.Sockets;
using System.Security.Cryptography;
using ResponseMsgProto;
using RequestMsgProto;
using PlayerProto;


/// <summary>
/// 通过服务器读写玩家数据
/// </summary>
public class ServerPlayerDAOImpl : PlayerDAO {


    /// <summary>
    /// 初始化
    /// </summary>
    public ServerPlayerDAOImpl() {

    }

    /// <summary>
    /// 加载Player数据
    /// </summary>
    public void LoadData(Player player) {
    }

    /// <summary>
    /// 保存Player数据
    /// </summary>
    public void SaveData(Player player) {
    }

    /// <summary>
    /// 加载玩家好友
    /// </summary>
    public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum) {
        // Uses a page size of 20 and lets the caller choose the page, rather than asking the
        // server for the page holding this player.
        return LoadPlayerFriends(player, type, pageNum, 20, false);
    }

    /// <summary>
    /// 加载玩家好友
    /// </summary>
    public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum, int pageSize, bool needMyPosition) {
        // Fetches one page of a friend list, numbers the friends by rank, stores them in the list
        // and page fields chosen by type, and clears the player's matching reload flag.
        RequestQueryPlayerFriendsCmd cmd = new RequestQueryPlayerFriendsCmd();
        cmd.page_num = pageNum;
        cmd.page_size = pageSize;
        cmd.need_my_position = needMyPosition;
        cmd.type = type;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestQueryPlayerFriendsCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.QUERYFRIENDS, requetBytes);

        ResponseQueryPlayerFriendsCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseQueryPlayerFriendsCmd>(rspBytes);
        IList<PlayerFriend> fList = new List<PlayerFriend>();
        // With needMyPosition the server picks the page, so ranks must start from the page it
        // returned, not the one requested.
        if (needMyPosition) {
            pageNum = rspCmd.page_num;
        }
        // Ranks continue across pages: page 3 with size 20 gives a first rank of (3 - 1) * 20 + 1
        // = 41, and the following friends get 42, 43 and so on.
        int rank = (pageNum - 1) * pageSize + 1;
        foreach (PlayerFriendMsg playerFriendMsg in rspCmd.player_friend_msgs) {
            PlayerFriend friend = CreatePlayerFriend(playerFriendMsg);
            friend.Rank = rank++;
            fList.Add(friend);
        }
        int totalPage = rspCmd.total_page;
        PlayerFriendsInfo info = new PlayerFriendsInfo();
        // Type 2 fills the sport fields; every other type value fills the player-friend fields.
        if (type == 2) {
            info.SportFriendList = fList;
            info.SportFriendTotalPage = totalPage;
            info.SportFriendPageNum = rspCmd.page_num;
        } else {
            info.PlayerFriendList = fList;
            info.PlayerFriendTotalPage = totalPage;
            info.PlayerFriendPageNum = rspCmd.page_num;
        }
        // Only type 1 clears NeedLoadPlayerFriend; any other type, 2 included, clears
        // NeedLoadSportFriend.
        if (type == 1) {
            player.NeedLoadPlayerFriend = false;
        }
        else {
            player.NeedLoadSportFriend = false;
        }
        Debug.Log(fList.Count);
        Debug.Log("zuma LoadPlayerFriends: " + type + ", " + rspCmd.page_num + ", " + rspCmd.total_page);
        return info;
    }

    /// <summary>
    /// 购买炮台
    /// </summary>
    public PlayerCannon BuyCannon(Player player, Cannon cannon) {
        // Buys a cannon, takes the new gold and diamond balances from the server, and appends the
        // bought cannon to the player's cannon list.
        RequestBuyCannonCmd cmd = new RequestBuyCannonCmd();
        PlayerCannon playerCannon = null;
        cmd.cannon_id = cannon.Id;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestBuyCannonCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.BUYCANNON, requetBytes);

        ResponseBuyCannonCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseBuyCannonCmd>(rspBytes);
        // Balances are overwritten with the server's totals, not reduced locally by a price.
        player.Gold = rspCmd.gold;
        player.Diamond = rspCmd.diamond;

        PlayerCannonMsg pCannonMsg = rspCmd.player_cannon_msg;
        playerCannon = new PlayerCannon();
        // Both Id and CannonId take the cannon id, so a player cannon is keyed by its cannon type.
        playerCannon.Id = pCannonMsg.cannon_id;
        playerCannon.CannonId = pCannonMsg.cannon_id;
        playerCannon.Level = pCannonMsg.level;
        // Appended without checking whether the list already holds this cannon.
        player.PlayerCannonList.Add(playerCannon);
        return playerCannon;
    }

    /// <summary>
    /// 升级炮台
    /// </summary>
    public PlayerCannon UpgradeCannon(Player player, PlayerCannon playerCannon) {
        // Upgrades the given cannon and changes that same instance's Level, so every holder of the
        // object sees the new level; gold and diamond come from the server.
        RequestUpgradeCannonCmd cmd = new RequestUpgradeCannonCmd();
        cmd.cannon_id = playerCannon.CannonId;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestUpgradeCannonCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.UPGRADECANNON, requetBytes);

        ResponseUpgradeCannonCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseUpgradeCannonCmd>(rspBytes);
        player.Gold = rspCmd.gold;
        player.Diamond = rspCmd.diamond;
        PlayerCannonMsg pCannonMsg = rspCmd.player_cannon_msg;
        playerCannon.Level = pCannonMsg.level;
        return playerCannon;
    }

    /// <summary>
    /// 查询玩家
    /// </summary>
    public PlayerInfo QueryPlayerInfo(Player player, string queryId) {
        // Looks up another player's profile and cannons; the calling player is used only to send
        // the request and is not changed.
        RequestQueryPlayerCmd cmd = new RequestQueryPlayerCmd();
        cmd.player_id = queryId;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestQueryPlayerCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.QUERYPLAYER, requetBytes);

        ResponseQueryPlayerCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseQueryPlayerCmd>(rspBytes);
        PlayerMsg playerMsg = rspCmd.player_msg;
        PlayerInfo playerInfo = new PlayerInfo();
        playerInfo.PlayerId = playerMsg.player_id;
        playerInfo.Name = playerMsg.name;
        playerInfo.Level = playerMsg.level;
        playerInfo.MaxScore = playerMsg.max_score;
        playerInfo.GoldMedal = playerMsg.gold_medal;
        playerInfo.SilverMedal = playerMsg.silver_medal;
        playerInfo.CuMedal = playerMsg.cu_medal;
        playerInfo.CurCannonId = playerMsg.cur_cannonId;
        foreach(PlayerCannonMsg pcmg in playerMsg.playerCannonMsgs) {
            PlayerCannon playerCannon = new PlayerCannon();
            playerCannon.Id = pcmg.cannon_id;
            playerCannon.CannonId = pcmg.cannon_id;
            playerCannon.Level = pcmg.level;
            playerInfo.AddPlayerCannon(playerCannon);
        }

        // Tells whether the queried player is already a friend of the caller.
        playerInfo.IsFriend = rspCmd.is_friend;
        return playerInfo;
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    public Dictionary<int, int> BuyGoods(Player player, Goods goods) {
        // Buys exactly one unit of the goods; the server returns the new gold, diamond and live
        // totals.
        RequestBuyGoodsCmd cmd = new RequestBuyGoodsCmd();
        cmd.goods_id = goods.Id;
        cmd.amount = 1;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestBuyGoodsCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.BUYGOODS, requetBytes);

        ResponseBuyGoodsCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseBuyGoodsCmd>(rspBytes);
        player.Gold = rspCmd.gold;
        player.Diamond = rspCmd.diamond;
        player.Live = rspCmd.live;

        // Maps item id to amount for the reward shown to the user; it holds a single entry.
        Dictionary<int, int> rewardDic = new Dictionary<int, int>();
        // Skill goods add items to the inventory, while other goods only change the balances set
        // above.
        if (goods.ItemType == ItemType.Skill) {
            // A skill goods with ItemId 0 first empties every inventory item whose configured Item
            // belongs to this goods, by adding the negative of its amount, so the purchase
            // replaces what the player held.
            if (goods.ItemId == 0) {
                foreach (Item item in ResourcesMgr.Instance.ItemList) {
                    if (item.GoodsId == goods.Id) {
                        PlayerItem pitem = player.GetPlayerItem(item.Id);
                        if (pitem !=null) {
                            player.AddPlayerItem(pitem.ItemId, -pitem.Amount);
                        }
                        
                    }
                }
            }
            // The item id comes from the server response, not from the goods, and the amount comes
            // from the goods.
            player.AddPlayerItem(rspCmd.playerItem_msg.item_id, goods.Amount);
            rewardDic.Add(rspCmd.playerItem_msg.item_id, goods.Amount);
        }
        else {
            // Nothing is added to the inventory here; the entry only reports the goods' item and
            // amount.
            rewardDic.Add(goods.ItemId, goods.Amount);
        }
        return rewardDic;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public object StartGame(Player player, int chapterId, int stageId) {
        // Starts a stage with the player's current cannon, then rebuilds the items the player
        // takes into the game.
        RequestStartGameCmd cmd = new RequestStartGameCmd();
        cmd.cannon_id = player.CurCannonId;
        cmd.chapter_id = chapterId;
        cmd.stage_id = stageId;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestStartGameCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.STARTGAME, requetBytes);

        ResponseStartGameCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseStartGameCmd>(rspBytes);

        player.Live = rspCmd.live;
        // A live_time of zero or less leaves LiveUpdateTime unchanged.
        if (rspCmd.live_time > 0) {
            player.LiveUpdateTime = DateUtil.ConvertServerTimeToDateTime(rspCmd.live_time);
        }
        // GameId is kept for the later end-of-game request.
        player.GameId = rspCmd.game_id;
        // Game items are cleared first so items from an earlier game are not carried over.
        player.ClearPlayerGameItems();
        // Each auto-used id moves one unit from the inventory to the game items.
        foreach (int itemId in rspCmd.auto_useitem_ids) {
            player.AddPlayerItem(itemId, -1);
            player.AddPlayerGameItem(itemId, 1);
        }
        // Runs after the auto-use step, so inventory amounts here are already reduced.
        foreach (KeyValuePair<int, PlayerItem> kv in player.GetPlayerItemDic()) {
            Item item = ResourcesMgr.Instance.GetItem(kv.Key);
            SkillInfo skillInfo = ResourcesMgr.Instance.GetSkillInfo(item.SkillId);
            // Only skills of type 1 are taken into the game; others stay in the inventory alone.
            if (skillInfo.SkillType == 1) {
                int amount = kv.Value.Amount;
                // Skills 1 and 2 are capped at 3 and skill 9 at 1: an inventory amount of 5 of
                // skill 1 gives 3 game items, while other type 1 skills take their full amount.
                if (skillInfo.Id == 1 || skillInfo.Id == 2) {
                    if (amount > 3) amount = 3;
                }
                else if (skillInfo.Id == 9) {
                    if (amount > 1) amount = 1;
                }
                player.AddPlayerGameItem(kv.Key, amount);
            }
        }
        // Returns the raw response as object; callers must cast it to ResponseStartGameCmd.
        return rspCmd;
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    public object EndGame(Player player, string verifystr, int chapterId, int stageId, int star, int score, int gold, int waveAmount,
        Dictionary<Skill, int> skillDict, Dictionary<string, int> taskProcessDic) {
        // Reports a finished game and merges its result into the player's scores, stage stars,
        // progress, rewards, level, exp and gold.
        RequestEndGameCmd cmd = new RequestEndGameCmd();
        // The verify string is sent as the game id.
        cmd.game_id = verifystr;
        cmd.score = score;
        cmd.gold = gold;
        cmd.wave_amount = waveAmount;
        cmd.chapter_id = chapterId;
        cmd.stage_id = stageId;
        cmd.star = star;

        // The dictionary must contain all three keys; a missing one throws KeyNotFoundException
        // before anything is sent.
        cmd.special_stage_num = taskProcessDic["special_stage_num"];
        cmd.boss_num = taskProcessDic["boss_num"];
        cmd.combo_num = taskProcessDic["combo_num"];

        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestEndGameCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.ENDGAME, requetBytes);
        ResponseEndGameCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseEndGameCmd>(rspBytes);
        // The server decides whether the score is a weekly or all-time best; an all-time best is
        // only checked inside a weekly best.
        if (rspCmd.is_weekmaxscore) {
            player.Score = score;
            if (rspCmd.is_historymaxscore) {
                player.MaxScore = score;
            }
            player.NeedLoadPlayerFriend = true;
        }
        // The daily best is compared locally, and a new one marks the sport friend list for
        // reloading.
        if (player.DailyScore < score) {
            player.DailyScore = score;
            player.NeedLoadSportFriend = true;
        }
        // Stage progress is recorded only for a chapter id above zero.
        if (chapterId > 0) {
            PlayerStage playerStage = player.GetPlayerStage(chapterId, stageId);
            if (playerStage == null) {
                playerStage = new PlayerStage();
                playerStage.ChapterId = chapterId;
                playerStage.StageId = stageId;
                player.AddPlayerStage(chapterId, playerStage);
            }
            // Stars only rise: a stage with 3 stars stays at 3 after a 2-star result.
            if (playerStage.Star < star) {
                playerStage.Star = star;
            }
            // With a maximum of chapter 2, stage 5, ending chapter 2 stage 6 raises the stage to
            // 6; ending chapter 1 changes nothing.
            if (player.MaxChapterId <= chapterId) {
                player.MaxChapterId = chapterId;
                if (player.MaxStageId <= stageId) {
                    player.MaxStageId = stageId;
                }
            }
        }
        // Reward items from the server are added through AddItem.
        foreach (PlayerItemMsg rewardItemMsg in rspCmd.reward_item_msgs) {
            player.AddItem(rewardItemMsg.item_id, rewardItemMsg.amount);
        }
        // Level, exp and gold are set to the server's totals.
        player.Level = rspCmd.level;
        player.Exp = rspCmd.exp;
        player.Gold = rspCmd.gold;

        return rspCmd;
    }

    /// <summary>
    /// 认证请求
    /// </summary>
    public object Auth(Player player) {
        // Authenticates with the platform tokens and device settings; the request goes to the
        // login server and the response is returned unparsed beyond its type.
        RequestAuthCmd cmd = new RequestAuthCmd();
        cmd.access_token = player.AccessToken;
        cmd.oauth_consumer_key = player.PayToken;
        cmd.is_cache = player.IsCache;

        cmd.device_id = player.deviceId;
        cmd.use_device=player.useDevice;

        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestAuthCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.AUTH, requetBytes);
        ResponseAuthCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseAuthCmd>(rspBytes);
        return rspCmd;
    }

    /// <summary>
    /// 登录
    /// </summary>
    public object Login(Player player) {
        // Logs into the game server with the player's name and platform 0.
        RequestLoginCmd cmd = new RequestLoginCmd();
        cmd.name = player.Name;
        cmd.platform = 0;
        Debug.Log("zuma player.synData: " + player.synData);
        Debug.Log("zuma player.useDevice: " + player.useDevice);
        Debug.Log("zuma player.device_id: " + player.deviceId);

        // The device id is sent only when the player uses the device or syncs data.
        if (player.useDevice || player.synData) {
            cmd.device_id = player.deviceId;
        }
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestLoginCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.LOGIN, requetBytes);
        GameServerResponseLoginCmd rspCmd = ProtobufUtility.DeserializeProtobuf<GameServerResponseLoginCmd>(rspBytes);
        // Returns the player message from the response, not the whole response.
        return rspCmd.player_msg;
    }

    /// <summary>
    /// 请求送体力
    /// </summary>
    public void SendLive(Player player, string toPlayerId) {
        // Sends a life to another player; the response payload is ignored, but failures still
        // throw.
        RequestSendLiveCmd cmd = new RequestSendLiveCmd();
        cmd.to_player_id = toPlayerId;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestSendLiveCmd>(cmd);
        SendMessage(player, Command.SENDLIVE, requetBytes);
        return;
    }

    /// <summary>
    /// 请求添加好友
    /// </summary>
    public void SendAddFriend(Player player, string toPlayerId) {
        // Sends a friend request; the response payload is ignored, but failures still throw.
        RequestSendAddFriendCmd cmd = new RequestSendAddFriendCmd();
        cmd.to_player_id = toPlayerId;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestSendAddFriendCmd>(cmd);
        SendMessage(player, Command.SENDADDFRIEND, requetBytes);
        return;
    }

    /// <summary>
    /// 查询邮件
    /// </summary>
    public List<PlayerMail> QueryMail(Player player) {
        // Fetches the player's mails and turns each message into a PlayerMail, with its title
        // stored as Name and its server time converted.
        RequestQueryMailCmd cmd = new RequestQueryMailCmd();
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestQueryMailCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.QUERYMAIL, requetBytes);

        ResponseQueryMailCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseQueryMailCmd>(rspBytes);
        List<PlayerMail> playerMailList = new List<PlayerMail>();
        foreach (PlayerMailMsg pmMsg in rspCmd.playerMailMsgs) {
            PlayerMail pm = new PlayerMail();
            pm.Id = pmMsg.id;
            pm.Name = pmMsg.title;
            pm.ItemId = pmMsg.item_id;
            pm.FromPlayerId = pmMsg.from_player_id;
            pm.Type = pmMsg.type;
            pm.Time = DateUtil.ConvertServerTimeToDateTime(pmMsg.time);
            pm.Amount = pmMsg.amount;
            playerMailList.Add(pm);
        }
        return playerMailList;
    }

    /// <summary>
    /// 领取邮件
    /// </summary>
    public object ReceiveMail(Player player, int type, int mailId, bool receiveAll) {
        // Claims one mail, or all when receiveAll is set, and adds every item the server returns
        // to the player.
        RequestReceiveMailCmd cmd = new RequestReceiveMailCmd();
        cmd.id = mailId;
        cmd.type = type;
        cmd.receive_all = receiveAll;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestReceiveMailCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.RECEIVEMAIL, requetBytes);

        ResponseReceiveMailCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseReceiveMailCmd>(rspBytes);
        foreach (ReceiveMailItem rmi in rspCmd.receiveMailItems) {
            player.AddItem(rmi.item_id, rmi.amount);
        }
        return rspCmd;
    }

    /// <summary>
    /// 拒绝邮件
    /// </summary>
    public void RefuseMail(Player player, int type, int mailId, bool refuseAll) {
        // Refuses one mail, or all when refuseAll is set; the response is not read and no local
        // state changes.
        RequestRefuseMailCmd cmd = new RequestRefuseMailCmd();
        cmd.mail_id = mailId;
        cmd.type = type;
        cmd.refuse_all = refuseAll;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestRefuseMailCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.REFUSEMAIL, requetBytes);
    }

    /// <summary>
    /// 查询任务/成就
    /// </summary>
    public List<PlayerTask> QueryPlayerTask(Player player, int type) {
        // Fetches tasks or achievements of the given type and converts each to a PlayerTask; the
        // player's task dictionary is not updated here.
        List<PlayerTask> taskList = new List<PlayerTask>();
        RequestQueryRewardCmd cmd = new RequestQueryRewardCmd();
        cmd.type = type;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestQueryRewardCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.QUERYREWARD, requetBytes);
        ResponseQueryRewardCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseQueryRewardCmd>(rspBytes);

        foreach (PlayerTaskMsg ptMsg in rspCmd.playerTaskMsgs) {
            PlayerTask pt = new PlayerTask();
            pt.TaskId = ptMsg.task_id;
            pt.Progress = ptMsg.progress;
            pt.IsComplete = ptMsg.is_complete;
            pt.Time = DateUtil.ConvertServerTimeToDateTime(ptMsg.time);
            taskList.Add(pt);
        }
        return taskList;
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public Dictionary<int,int> ReceiveReward(Player player, int id) {
        // Claims a task reward, adds its items, marks the task complete locally and records a
        // follow-up task if the server sends one.
        RequestReceiveRewardCmd cmd = new RequestReceiveRewardCmd();
        cmd.id = id;

        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestReceiveRewardCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.RECEIVEREWARD, requetBytes);
        ResponseReceiveRewardCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseReceiveRewardCmd>(rspBytes);
        Dictionary<int, int> rewardDic = new Dictionary<int, int>();
        foreach (PlayerItemMsg pim in rspCmd.receiveRewardItems) {
            // Dictionary.Add throws ArgumentException if the response lists the same item id
            // twice.
            rewardDic.Add(pim.item_id, pim.amount);
            player.AddItem(pim.item_id, pim.amount);
        }
        //如果领取任务的奖励
        PlayerTask playerTask = null;
        if (!player.playerTaskDict.ContainsKey(id)) {//如果没有该任务记录
            // A missing record is created with its progress set to the configured completion
            // value, so it reads as fully done.
            playerTask = new PlayerTask();
            playerTask.TaskId = id;
            playerTask.Progress = ResourcesMgr.Instance.GetTask(id).Completion;
            player.playerTaskDict.Add(id, playerTask);
        }
        else {
            playerTask = player.playerTaskDict[id];
        }
        playerTask.IsComplete = true;
        // The completion time is the device's local clock, not a server time.
        playerTask.Time = System.DateTime.Now;
        if(rspCmd.newPlayerTask != null) {
            PlayerTask newPlayerTask = new PlayerTask();
            newPlayerTask.TaskId = rspCmd.newPlayerTask.task_id;
            newPlayerTask.Progress = rspCmd.newPlayerTask.progress;
            newPlayerTask.IsComplete = rspCmd.newPlayerTask.is_complete;
            newPlayerTask.Time = DateUtil.ConvertServerTimeToDateTime(rspCmd.newPlayerTask.time);

            // An existing entry for the follow-up task id is kept and the server copy is dropped.
            if(!player.playerTaskDict.ContainsKey(newPlayerTask.TaskId)) {
                player.playerTaskDict.Add(newPlayerTask.TaskId, newPlayerTask);
            }
        }
        return rewardDic;
    }

    /// <summary>
    /// 领取每日奖励
    /// </summary>
    public object ReceiveDailyReward(Player player) {
        // Claims the daily reward, which is either an item or a cannon, and records which reward
        // was taken.
        RequestReceiveDailyRewardCmd cmd = new RequestReceiveDailyRewardCmd();
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestReceiveDailyRewardCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.RECEIVEDAILYREWARD, requetBytes);

        ResponseReceiveDailyRewardCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseReceiveDailyRewardCmd>(rspBytes);

        // A cannon id of 0 means the reward is an item.
        if (rspCmd.cannon_id == 0) {
            player.AddItem(rspCmd.item_id, rspCmd.amount);
        }
        else {
            // A reward cannon starts at level 1 and is appended without checking for duplicates.
            PlayerCannon playerCannon = new PlayerCannon();
            playerCannon.CannonId = rspCmd.cannon_id;
            playerCannon.Id = playerCannon.CannonId;
            playerCannon.Level = 1;
            player.PlayerCannonList.Add(playerCannon);
        }
        player.DailyRewardId = rspCmd.daily_reward_id;
        // The claim time is the device's local clock.
        player.DailyRewardTime = System.DateTime.Now;
        return rspCmd;
    }

    /// <summary>
    /// 查询排行
    /// </summary>
    public PlayerRankInfos QueryRank(Player player) {
        // Fetches the friend and sport friend rankings in one request; each list is ranked from 1
        // in server order.
        RequestQueryRankCmd cmd = new RequestQueryRankCmd();
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestQueryRankCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.QUERYRANK, requetBytes);
        ResponseQueryRankCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseQueryRankCmd>(rspBytes);
        int rank = 0;
        PlayerRankInfos playerInfo=new PlayerRankInfos();
        foreach (PlayerFriendMsg playerFriendMsg in rspCmd.player_friend_msgs) {
            PlayerFriend friend = CreatePlayerFriend(playerFriendMsg);
            friend.Rank = ++rank;
            playerInfo.PlayerFriendList.Add(friend);


        }
         rank = 0;//注意这里要设为0，不然sportfriend重新计算的是前一个rank的最后一个值
        foreach (PlayerFriendMsg playerFriendMsg in rspCmd.sport_friend_msgs) {
            PlayerFriend friend = CreatePlayerFriend(playerFriendMsg);
            friend.Rank = ++rank;
            playerInfo.SportFriendList.Add(friend);
        }
        return playerInfo;
    }

    /// <summary>
    /// 领取每周排名奖励
    /// </summary>
    public int ReceiveRankReward(Player player, int type) {
        // Claims the weekly rank reward, adds its gold and awards a medal for the top three ranks.
        RequestReceiveRankRewardCmd cmd = new RequestReceiveRankRewardCmd();
        cmd.type = type;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestReceiveRankRewardCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.RECEIVERANKREWARD, requetBytes);

        ResponseReceiveRankRewardCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseReceiveRankRewardCmd>(rspBytes);
        player.AddGold(rspCmd.gold);
        // Ranks 1, 2 and 3 add a gold, silver or copper medal; any other rank gives gold only.
        int rank=rspCmd.rank;
        //奖牌
        switch(rank){
            case 1:
                player.GoldMedal += 1;
                break;
            case 2:
                player.SilverMedal += 1;
                break;
            case 3:
                player.CuMedal += 1;
                break;
         }
        // Returns the gold just added.
        return rspCmd.gold;
    }
    

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseItem(Player player, int itemId, int amount) {
        // Wraps a single item and amount in a dictionary for the batch overload.
        Dictionary<int, int> itemDic = new Dictionary<int, int>();
        itemDic.Add(itemId, amount);
        UseItem(player, itemDic);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseItem(Player player, Dictionary<int, int> itemDic) {
        // Item ids and amounts go into two parallel lists, so index i of each describes the same
        // item.
        RequestUseItemCmd cmd = new RequestUseItemCmd();
        foreach (KeyValuePair<int, int> kv in itemDic) {
            cmd.item_ids.Add(kv.Key);
            cmd.amounts.Add(kv.Value);
        }
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestUseItemCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.USEITEM, requetBytes);

        ResponseUseItemCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseUseItemCmd>(rspBytes);
        int len = rspCmd.item_ids.Count;
        for (int i = 0; i < len; i++) {
            // Removes the amounts the server confirms, which may differ from those requested.
            player.AddPlayerItem(rspCmd.item_ids[i], -rspCmd.amounts[i]);
        }
    }

    /// <summary>
    /// 完成新手导引
    /// </summary>
    public void DoneNewerGuide(Player player) {
        // The guide flag is set only after the server accepts the empty request, since SendMessage
        // throws on failure.
        SendMessage(player, Command.DONENEWERGUIDE, new byte[0] { });
        player.GuideDone = true;
    }

    /// <summary>
    /// 查询历史最高分
    /// </summary>
    public object QueryOverScore(Player player, int pageNum, int pageSize) {
        // Requests one page of the all-time high score list; the response is returned as object.
        RequestQueryOverScoreCmd cmd = new RequestQueryOverScoreCmd();
        cmd.page_num = pageNum;
        cmd.page_size = pageSize;
        byte[] requetBytes = ProtobufUtility.SerializeProtoBuf<RequestQueryOverScoreCmd>(cmd);
        byte[] rspBytes = SendMessage(player, Command.QUERYOVERSCORE, requetBytes);
        ResponseQueryOverScoreCmd rspCmd = ProtobufUtility.DeserializeProtobuf<ResponseQueryOverScoreCmd>(rspBytes);
        return rspCmd;
    }

    /// <summary>
    /// 发送心跳包，保持和服务器的连接
    /// </summary>
    public void HeartBeat(Player player) {
        // Waits 3000 for the reply, shorter than the default 10000, and ignores its content.
        byte[] rspBytes = SendMessage(player, Command.HEARTBEAT, new byte[] { 0x0c }, 3000);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    private byte[] SendMessage(Player player, string cmd, byte[] protoMsg) {
        // Uses a default wait of 10000 for the reply.
        return SendMessage(player,cmd,protoMsg,10000);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    private byte[] SendMessage(Player player, string cmd, byte[] protoMsg, int waitRecTime) {

        // Wraps the payload, sends it to the matching server, waits for the reply with the same
        // sequence number and returns the inner message bytes.
        int seq = player.CommandSeq;
        RequestMsg requestMsg = new RequestMsg();                           //创建请求消息体
        requestMsg.cmd = cmd;
        requestMsg.player_id = player.Id;
        // Auth is attached only once the player holds one.
        if (player.Auth != null) {
            requestMsg.auth = player.Auth;
        }
        requestMsg.param_proto = protoMsg;
        requestMsg.seq = seq;
        // AUTH goes to the login server and every other command to the game server; AUTH and LOGIN
        // identify the player by PlatformId, others by Id.
        if (cmd.Equals(Command.AUTH)) {                      //认证请求发往登录服务器
            requestMsg.player_id = player.PlatformId;
            NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.LoginServer).Send(ProtobufUtility.SerializeProtoBuf<RequestMsg>(requestMsg));
        } else {
            if (cmd.Equals(Command.LOGIN)) {
                requestMsg.player_id = player.PlatformId;
            }
            NetworkCommunicationMgr.INSTANCE.GetNetworkCommunication(SERVER.GameServer).Send(ProtobufUtility.SerializeProtoBuf<RequestMsg>(requestMsg));
        }
        DataPackage dp = null;
        int resendCount = 0;
        // Waits for the data package tagged with this request's sequence number.
        dp = NetworkCommunicationMgr.INSTANCE.GetDataPackage(seq, waitRecTime);
        if (dp == null) {
            // No reply in time gives error code -3.
            throw new ResponseException(-3, "网络不给力，接收数据失败。");
        }
        byte[] response = dp.bytes;
        ResponseMsg responseMsg = ProtobufUtility.DeserializeProtobuf<ResponseMsg>(response); //收到的是返回消息体
        // Any non-zero return code becomes a ResponseException with the server's message.
        if (responseMsg.ret != 0) {
            throw new ResponseException(responseMsg.ret, responseMsg.ret_msg);
        }
        // Game server replies are wrapped once more and also carry the mail count; AUTH replies
        // are not.
        if (!cmd.Equals(Command.AUTH) && responseMsg.msg != null) {
            GameServerResponseMsg gameServerResponseMsg = ProtobufUtility.DeserializeProtobuf<GameServerResponseMsg>(responseMsg.msg); //反解析出真正数据
            // updateMailCount is set only when the count changes, so listeners react to changes
            // alone.
            if (player.mailCount != gameServerResponseMsg.mail_count) {
                player.mailCount = gameServerResponseMsg.mail_count;
                player.updateMailCount = true;
            }
            return gameServerResponseMsg.msg;
        }
        // Reached for AUTH, or when the reply has no message.
        return responseMsg.msg;
    }

    /// <summary>
    /// 创建playerFriend对象,封装数据
    /// </summary>
    private PlayerFriend CreatePlayerFriend(PlayerFriendMsg playerFriendMsg) {
        // Copies the friend message fields into a PlayerFriend and converts the life send time;
        // Rank is left for the caller to set.
        return new PlayerFriend() {
            CannonId = playerFriendMsg.cannon_id,
            CannonLevel = playerFriendMsg.cannon_level,
            PlayerId = playerFriendMsg.player_id,
            Name = playerFriendMsg.name,
            Score = playerFriendMsg.score,
            SendTime = DateUtil.ConvertServerTimeToDateTime(playerFriendMsg.livesend_time),
            LiveSendStatus = playerFriendMsg.livesend_status,
            LastWeekScore = playerFriendMsg.last_week_score,
            HeadImg = playerFriendMsg.head_img,
            DailyScore=playerFriendMsg.daily_score,
            LastDailyScore=playerFriendMsg.last_daily_score

        };
    }

    /// <summary>
    /// 尝试多次发送消息
    /// </summary>
    private void trycountSend(Protocol protocol, byte[] obj, int trycount) {
        // Each pass calls Send, so without an exception Send runs trycount + 1 times; a
        // ResponseException is rethrown at once and ends the loop.
        bool isSend = false;
        ResponseException rException = null;
        int count = 0;
        while (count <= trycount) {
            count++;
            try {
                protocol.Send(obj);
                isSend = true;
            } catch (ResponseException e) {
                throw e;
            }
        }
    }
}
/// <summary>
/// Command names sent in RequestMsg.cmd; SendMessage compares them by value to route AUTH and
/// LOGIN.
/// </summary>
public class Command {
    public static string AUTH = "AUTH";
    public static string LOGIN = "LOGIN";
    public static string BUYGOODS = "BUYGOODS";
    public static string BUYCANNON = "BUYCANNON";
    public static string UPGRADECANNON = "UPGRADECANNON";
    public static string QUERYPLAYER = "QUERYPLAYER";
    public static string QUERYFRIENDS = "QUERYFRIENDS";
    public static string STARTGAME = "STARTGAME";
    public static string ENDGAME = "ENDGAME";
    public static string SENDLIVE = "SENDLIVE";
    public static string SENDADDFRIEND = "SENDADDFRIEND";
    public static string QUERYMAIL = "QUERYMAIL";
    public static string RECEIVEMAIL = "RECEIVEMAIL";
    public static string REFUSEMAIL = "REFUSEMAIL";
    public static string QUERYREWARD = "QUERYREWARD";
    public static string RECEIVEREWARD = "RECEIVEREWARD";
    public static string RECEIVEDAILYREWARD = "RECEIVEDAILYREWARD";
    public static string QUERYRANK = "QUERYRANK";
    public static string RECEIVERANKREWARD = "RECEIVERANKREWARD";
    public static string USEITEM = "USEITEM";
    public static string DONENEWERGUIDE = "DONENEWERGUIDE";
    public static string QUERYOVERSCORE = "QUERYOVERSCORE";
    public static string HEARTBEAT = "HEARTBEAT";
}
