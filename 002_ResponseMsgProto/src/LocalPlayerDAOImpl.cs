using System.Collections.Generic;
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

    public void SaveData(Player player)
    {
        PlayerPrefs.SetString(Player.PrefsKey, player.ToJsonString());
        PlayerPrefs.Save();
    }

    public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum)
    {
        return LoadPlayerFriends(player, type, pageNum, 20, false);
    }

    public PlayerFriendsInfo LoadPlayerFriends(Player player, int type, int pageNum, int pageSize, bool needMyPosition)
    {
        PlayerFriendsInfo info = new PlayerFriendsInfo();
        info.PlayerFriendList = new List<PlayerFriend>();
        info.SportFriendList = new List<PlayerFriend>();
        return info;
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
        player.AddItem(goods.ItemId, goods.Amount);
        SaveData(player);
        Dictionary<int, int> rewardDic = new Dictionary<int, int>();
        rewardDic.Add(goods.ItemId, goods.Amount);
        return rewardDic;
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

    public object StartGame(Player player, int chapterId, int stageId)
    {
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
    /// Keeps the request in local storage, each player id once.
    /// </summary>
    public void SendAddFriend(Player player, string toPlayerId)
    {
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

    public PlayerRankInfos QueryRank(Player player)
    {
        return new PlayerRankInfos();
    }

    /// <summary>
    /// Keeps the claim of the rank reward of that type (1 honour, 2 sport) in local storage.
    /// </summary>
    public int ReceiveRankReward(Player player, int type)
    {
        string key = RankRewardsKey + type;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
        PlayerPrefs.Save();
        return 0;
    }

    public void UseItem(Player player, int stageId, int itemId, int amount)
    {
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
    /// Grants each item id its amount, keeps the player and returns what was granted.
    /// </summary>
    private Dictionary<int, int> Grant(Player player, Dictionary<int, int> dic)
    {
        foreach (KeyValuePair<int, int> kv in dic)
            player.AddItem(kv.Key, kv.Value);
        SaveData(player);
        return dic;
    }
}
