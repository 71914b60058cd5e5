using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// PlayerDAO on local storage: each operation changes the Player and keeps it in PlayerPrefs.
/// </summary>
public class LocalPlayerDAOImpl : PlayerDAO
{
    public const int NotEnoughGold = 1001;
    public const int NotEnoughDiamond = 1002;
    public const string FriendRequestsKey = "friendRequests";
    public const string RankRewardsKey = "rankRewards";
    public const int RankRewardClaimed = 1003;
    public const int AddSelf = 1004;
    /// <summary>
    /// The friends, the player among them, as the server last sent them: a JSON list of rows with
    /// playerId, name, score, dailyScore, lastWeekScore, lastDailyScore, cannonId, cannonLevel,
    /// stage and star.
    /// </summary>
    public const string FriendsKey = "friends";
    /// <summary>
    /// By rank reward type, the period whose reward was claimed: the week's Monday, or the day.
    /// </summary>
    public const string RankClaimKey = "rankRewardClaimed";

    public void SaveData(Player player)
    {
        PlayerPrefs.SetString(Player.PrefsKey, player.ToJsonString());
        PlayerPrefs.Save();
    }

    public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum)
    {
        return LoadPlayerFriends(player, type, pageNum, 20, false);
    }

    /// <summary>
    /// Type 2 pages the sport list by today's score, which its rows carry as Score, any other type
    /// the friend list by score; ranks count from the page's start. With needMyPosition the page is
    /// the one holding the player.
    /// </summary>
    public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum, int pageSize, bool needMyPosition)
    {
        List<PlayerFriend> ranked = type == 2 ? Ranked(f => f.DailyScore) : Ranked(f => f.Score);
        int mine = ranked.FindIndex(f => f.PlayerId == player.Id);
        if (needMyPosition && mine >= 0)
            pageNum = mine / pageSize + 1;
        PlayerFriendsInfo info = new PlayerFriendsInfo();
        info.PlayerFriendList = new List<PlayerFriend>();
        info.SportFriendList = new List<PlayerFriend>();
        List<PlayerFriend> page = ranked.Skip((pageNum - 1) * pageSize).Take(pageSize).ToList();
        int totalPage = (ranked.Count + pageSize - 1) / pageSize;
        if (type == 2)
        {
            page.ForEach(f => f.Score = f.DailyScore);
            info.SportFriendList = page;
            info.SportFriendTotalPage = totalPage;
            info.SportFriendPageNum = pageNum;
        }
        else
        {
            info.PlayerFriendList = page;
            info.PlayerFriendTotalPage = totalPage;
            info.PlayerFriendPageNum = pageNum;
        }
        return info;
    }

    /// <summary>
    /// The stored friends, highest score first, ranked from 1.
    /// </summary>
    private static List<PlayerFriend> Ranked(Func<PlayerFriend, int> score)
    {
        List<PlayerFriend> list = new List<PlayerFriend>();
        List<object> rows = MiniJSON.Json.Deserialize(PlayerPrefs.GetString(FriendsKey, "[]")) as List<object>;
        foreach (Dictionary<string, object> d in rows ?? new List<object>())
            list.Add(new PlayerFriend
            {
                PlayerId = (string)d["playerId"],
                Name = (string)d["name"],
                Score = Int(d, "score"),
                DailyScore = Int(d, "dailyScore"),
                LastWeekScore = Int(d, "lastWeekScore"),
                LastDailyScore = Int(d, "lastDailyScore"),
                CannonId = Int(d, "cannonId"),
                CannonLevel = Int(d, "cannonLevel"),
                Stage = Int(d, "stage"),
                Star = Int(d, "star")
            });
        list = list.OrderByDescending(score).ToList();
        for (int i = 0; i < list.Count; i++)
            list[i].Rank = i + 1;
        return list;
    }

    private static int Int(Dictionary<string, object> d, string key)
    {
        return d.ContainsKey(key) ? Convert.ToInt32(d[key]) : 0;
    }

    public PlayerCannon BuyCannon(Player player, Cannon cannon)
    {
        return null;
    }

    public PlayerCannon UpgradeCannon(Player player, PlayerCannon playerCannon)
    {
        return playerCannon;
    }

    public PlayerInfo QueryPlayerInfo(Player player, string playerId)
    {
        return null;
    }

    /// <summary>
    /// Goods without a pay code cost their price in gold or diamonds, as PriceType says; goods
    /// with one were paid through the platform before this is called. Throws ResponseException,
    /// changing nothing, when the player has too little. Returns what was granted: item id to
    /// amount.
    /// </summary>
    public Dictionary<int, int> BuyGoods(Player player, Goods goods)
    {
        if (string.IsNullOrEmpty(goods.PayCode))
        {
            int price = (int)goods.Price;
            if (goods.PriceType == ItemType.Diamond)
            {
                if (player.GetDiamond() < price)
                    throw new ResponseException(NotEnoughDiamond, "钻石不足");
                player.AddDiamond(-price);
            }
            else if (goods.PriceType == ItemType.Gold)
            {
                if (player.GetGold() < price)
                    throw new ResponseException(NotEnoughGold, "金币不足");
                player.AddGold(-price);
            }
        }
        Dictionary<int, int> rewardDic = new Dictionary<int, int>();
        rewardDic.Add(goods.ItemId, goods.Amount);
        return Grant(player, rewardDic);
    }

    public Dictionary<int, int> BuyGoods(Player player, Goods goods, bool isOpenGift)
    {
        return BuyGoods(player, goods);
    }

    public Dictionary<int, int> BuyGoods(Player player, List<Goods> goodsList)
    {
        Dictionary<int, int> rewardDic = new Dictionary<int, int>();
        foreach (Goods goods in goodsList)
            foreach (KeyValuePair<int, int> kv in BuyGoods(player, goods))
                rewardDic[kv.Key] = (rewardDic.ContainsKey(kv.Key) ? rewardDic[kv.Key] : 0) + kv.Value;
        return rewardDic;
    }

    public Dictionary<int, int> BuyGoods(Player player, List<Goods> goodsList, bool isOpenGift)
    {
        return BuyGoods(player, goodsList);
    }

    /// <summary>
    /// The stage's loadout is rebuilt from the bag on each start: the items whose skill is of type
    /// 1, skills 1 and 2 at most 3, skill 9 at most 1. The player, with the life the start spent, is kept.
    /// </summary>
    public object StartGame(Player player, int chapterId, int stageId)
    {
        player.GetPlayerGameItemDic().Clear();
        foreach (PlayerItem playerItem in player.GetPlayerItemDic().Values)
        {
            SkillInfo skillInfo = ResourcesMgr.Instance.GetSkillInfo(ResourcesMgr.Instance.GetItem(playerItem.ItemId).SkillId);
            if (skillInfo != null && skillInfo.SkillType == 1)
                player.AddPlayerGameItem(playerItem.ItemId, Math.Min(playerItem.Amount, skillInfo.Id == 9 ? 1 : skillInfo.Id == 1 || skillInfo.Id == 2 ? 3 : playerItem.Amount));
        }
        SaveData(player);
        return null;
    }

    /// <summary>
    /// Records a stage's end (chapterId, stageId, star, score, gold): the gold picked up goes to
    /// the player; a won stage (star above 0) keeps its best score and stars and counts the win.
    /// Returns the stage's record, null when the stage was lost before ever being won.
    /// </summary>
    public object EndGame(Player player, Dictionary<string, object> paramsDic)
    {
        int chapterId = System.Convert.ToInt32(paramsDic["chapterId"]);
        int stageId = System.Convert.ToInt32(paramsDic["stageId"]);
        int star = System.Convert.ToInt32(paramsDic["star"]);
        int score = System.Convert.ToInt32(paramsDic["score"]);
        int gold = System.Convert.ToInt32(paramsDic["gold"]);
        player.AddGold(gold);
        PlayerStage playerStage = player.GetPlayerStage(stageId);
        if (star > 0)
        {
            if (playerStage == null)
                playerStage = new PlayerStage { ChapterId = chapterId, StageId = stageId };
            playerStage.Star = System.Math.Max(playerStage.Star, star);
            playerStage.Score = System.Math.Max(playerStage.Score, score);
            playerStage.Gold += gold;
            playerStage.Count++;
            player.AddPlayerStage(playerStage);
        }
        SaveData(player);
        return playerStage;
    }

    public object Auth(Player player)
    {
        return null;
    }

    public object Login(Player player)
    {
        return null;
    }

    public void SendLive(Player player, string toPlayerId)
    {
    }

    /// <summary>
    /// Keeps the request in local storage, each player id once; the player's own id is refused.
    /// </summary>
    public void SendAddFriend(Player player, string toPlayerId)
    {
        if (toPlayerId == player.Id)
            throw new ResponseException(AddSelf, "不能添加自己为好友");
        List<string> requests = new List<string>(PlayerPrefs.GetString(FriendRequestsKey, string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
        if (!requests.Contains(toPlayerId))
            requests.Add(toPlayerId);
        PlayerPrefs.SetString(FriendRequestsKey, string.Join(",", requests.ToArray()));
        PlayerPrefs.Save();
    }

    public List<PlayerMail> QueryMail(Player player)
    {
        return new List<PlayerMail>();
    }

    public object ReceiveMail(Player player, int type, int id, bool receiveAll)
    {
        return null;
    }

    public void RefuseMail(Player player, int type, int id, bool refuseAll)
    {
    }

    public List<PlayerTask> QueryPlayerTask(Player player, int type)
    {
        return new List<PlayerTask>(player.playerTaskDict.Values);
    }

    public Dictionary<int, int> ReceiveReward(Player player, int id)
    {
        return new Dictionary<int, int>();
    }

    public object ReceiveDailyReward(Player player)
    {
        return null;
    }

    /// <summary>
    /// The rankings whose reward is still to claim: last week's (PlayerFriendList) and yesterday's
    /// (SportFriendList), each empty once claimed in this week or today.
    /// </summary>
    public PlayerRankInfos QueryRank(Player player)
    {
        PlayerRankInfos infos = new PlayerRankInfos();
        if (PlayerPrefs.GetString(RankClaimKey + 1, string.Empty) != RankPeriod(1))
            infos.PlayerFriendList.AddRange(Ranked(f => f.LastWeekScore));
        if (PlayerPrefs.GetString(RankClaimKey + 2, string.Empty) != RankPeriod(2))
            infos.SportFriendList.AddRange(Ranked(f => f.LastDailyScore));
        return infos;
    }

    private static string RankPeriod(int type)
    {
        DateTime today = DateTime.Today;
        if (type == 1)
            today = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        return today.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Gold of a rank: last week's (type 1) first five, yesterday's (type 2) first twenty.
    /// </summary>
    public static int RankRewardGold(int type, int rank)
    {
        int[] week = { 20000, 15000, 10000, 8000, 5000 };
        int[] day = { 8888, 5888, 2888 };
        if (type == 1)
            return rank >= 1 && rank <= 5 ? week[rank - 1] : 0;
        if (rank >= 1 && rank <= 3)
            return day[rank - 1];
        return rank <= 10 ? 988 : rank <= 20 ? 588 : 0;
    }

    /// <summary>
    /// Gives the gold of the player's rank in the ranking of that type (1 honour, last week; 2
    /// sport, yesterday), once a period, and keeps the claim in local storage. Returns the gold.
    /// </summary>
    public int ReceiveRankReward(Player player, int type)
    {
        if (PlayerPrefs.GetString(RankClaimKey + type, string.Empty) == RankPeriod(type))
            throw new ResponseException(RankRewardClaimed, "奖励已领取");
        PlayerRankInfos infos = QueryRank(player);
        PlayerFriend mine = (type == 1 ? infos.PlayerFriendList : infos.SportFriendList).Find(f => f.PlayerId == player.Id);
        int gold = mine == null ? 0 : RankRewardGold(type, mine.Rank);
        player.AddGold(gold);
        SaveData(player);
        PlayerPrefs.SetString(RankClaimKey + type, RankPeriod(type));
        string key = RankRewardsKey + type;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
        PlayerPrefs.Save();
        return gold;
    }

    /// <summary>
    /// The item was taken off the bag and the loadout; the player is kept.
    /// </summary>
    public void UseItem(Player player, int stageId, int itemId, int amount)
    {
        SaveData(player);
    }

    public void UseItem(Player player, int stageId, Dictionary<int, int> itemDic)
    {
    }

    public void DoneNewerGuide(Player player)
    {
        player.GuideDone = true;
        SaveData(player);
    }

    public object QueryOverScore(Player player, int pageNum, int pageSize)
    {
        return null;
    }

    public void HeartBeat(Player player)
    {
    }

    public Dictionary<int, int> Turntable(Player player, int itemId, int amount)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        dic.Add(itemId, amount);
        return Grant(player, dic);
    }

    public Dictionary<int, int> StarBonus(Player player, Dictionary<int, int> dic)
    {
        return Grant(player, dic);
    }

    public Dictionary<int, int> WeekTasks(Player player, Dictionary<int, int> dic, bool isAgain)
    {
        return Grant(player, dic);
    }

    /// <summary>
    /// The chapter's last stage is won: the player goes on to the next chapter.
    /// </summary>
    public void PassStage(Player player, int chapterId)
    {
        if (player.CurChapter <= chapterId)
            player.CurChapter = chapterId + 1;
        SaveData(player);
    }

    public Dictionary<int, int> NewbeeGift(Player player, Dictionary<int, int> dic)
    {
        return Grant(player, dic);
    }

    public Dictionary<int, int> DailyLogin(Player player, Dictionary<int, int> dic)
    {
        return Grant(player, dic);
    }

    /// <summary>
    /// Grants each item id its amount, a gift pack (the catalogue's itemGifts) as its contents,
    /// keeps the player and returns what was granted.
    /// </summary>
    private Dictionary<int, int> Grant(Player player, Dictionary<int, int> dic)
    {
        Dictionary<int, int> granted = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> kv in dic)
            Unpack(kv.Key, kv.Value, granted);
        foreach (KeyValuePair<int, int> kv in granted)
            player.AddItem(kv.Key, kv.Value);
        SaveData(player);
        return granted;
    }

    private static void Unpack(int itemId, int amount, Dictionary<int, int> granted)
    {
        ItemGift gift = ResourcesMgr.Instance.GetItemGiftByItemId(itemId);
        if (gift == null)
            granted[itemId] = (granted.ContainsKey(itemId) ? granted[itemId] : 0) + amount;
        else
            foreach (KeyValuePair<Item, int> kv in gift.ItemDic)
                Unpack(kv.Key.Id, kv.Value * amount, granted);
    }
}
