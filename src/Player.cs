using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家: the local player's state, shared by every screen. A first start begins from the
/// catalogue's starting values; SaveData keeps the state in local storage (PlayerPrefs), and the
/// next start reads it back.
/// </summary>
public class Player
{
    public const string PrefsKey = "player";

    private static Player instance;

    private int gold;
    private int diamond;
    private int live;
    private Dictionary<int, PlayerItem> playerItemDic = new Dictionary<int, PlayerItem>();
    private Dictionary<int, PlayerItem> playerGameItemDic = new Dictionary<int, PlayerItem>();
    private Dictionary<int, PlayerChapter> playerChapterDic = new Dictionary<int, PlayerChapter>();
    private List<PlayerCannon> playerCannonList = new List<PlayerCannon>();
    private Dictionary<int, int> dailyLoginDic = new Dictionary<int, int>();
    private Dictionary<Skill, int> skillDic = new Dictionary<Skill, int>();

    /// <summary>
    /// Pay test mode: the pay server is given fake platform credentials.
    /// </summary>
    public bool testMode;
    public string payserverIp;
    public int payserverPort;

    public int mailCount;
    public bool updateMailCount;
    public int taskCount;
    public bool updateTaskCount;
    public bool needRefreshDiamond;
    public bool needRefreshGold;
    public bool needRefreshLive;
    public bool needRefreshReward;
    /// <summary>
    /// False while a dialog blocks the map.
    /// </summary>
    public bool isCanTap = true;
    public Dictionary<int, PlayerTask> playerTaskDict = new Dictionary<int, PlayerTask>();

    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Player();
                instance.Load();
            }
            return instance;
        }
    }

    public string Id { get; private set; }

    public string PlayerId
    {
        get { return Id; }
    }

    public string Name { get; private set; }
    public string PlatformId { get; set; }
    public string AccessToken { get; set; }
    public string PayToken { get; set; }
    public string Pf { get; set; }
    public string PfKey { get; set; }
    public bool IsCache { get; set; }
    public bool IsAuthed { get; set; }
    public bool IsLogined { get; set; }
    public bool IsCanLogin { get; set; }
    public bool IsPlatformLogin { get; set; }
    public bool IsFreeLottery { get; set; }

    public int Live
    {
        get { return live; }
    }

    /// <summary>
    /// The last tick of the life clock: a life comes back every Constants.liveCdTime seconds.
    /// </summary>
    public DateTime LiveUpdateTime { get; set; }
    public int MaxChapterId { get; private set; }
    public int MaxStageId { get; private set; }
    public int CurChapter { get; set; }
    public int CurCannonId { get; set; }
    public bool GuideDone { get; set; }

    /// <summary>
    /// The stars of the last star-bonus tier claimed.
    /// </summary>
    public int StarBonus { get; set; }

    /// <summary>
    /// State of each day of the login week, by DailyLogin.Id: 1 claimed, 2 today, 3 to come.
    /// </summary>
    public Dictionary<int, int> DailyLoginDic
    {
        get { return dailyLoginDic; }
    }

    public int GetGold()
    {
        return gold;
    }

    public int GetDiamond()
    {
        return diamond;
    }

    public void AddGold(int amount)
    {
        gold += amount;
        needRefreshGold = true;
    }

    public void AddDiamond(int amount)
    {
        diamond += amount;
        needRefreshDiamond = true;
    }

    public void AddLive(int amount)
    {
        // Leaving the cap of 30 starts the life clock.
        if (live >= 30 && live + amount < 30)
            LiveUpdateTime = DateTime.Now;
        live += amount;
        needRefreshLive = true;
    }

    public void AddHealth(int amount)
    {
        AddLive(amount);
    }

    /// <summary>
    /// Grants an item by its kind: gold, diamonds and lives go to their counts, a cannon item to
    /// the cannons, anything else to the bag.
    /// </summary>
    public void AddItem(int itemId, int amount)
    {
        Item item = ResourcesMgr.Instance.GetItem(itemId);
        switch ((ItemType)item.ItemType)
        {
            case ItemType.Gold:
                AddGold(amount);
                break;
            case ItemType.Diamond:
                AddDiamond(amount);
                break;
            case ItemType.Live:
                AddLive(amount);
                break;
            case ItemType.Cannon:
                AddPlayerCannon(item.CannonId);
                break;
            default:
                AddPlayerItem(itemId, amount);
                break;
        }
    }

    private static void AddTo(Dictionary<int, PlayerItem> dic, int itemId, int amount)
    {
        PlayerItem playerItem;
        if (dic.TryGetValue(itemId, out playerItem))
            playerItem.Amount += amount;
        else
            dic[itemId] = playerItem = new PlayerItem(itemId, amount);
        if (playerItem.Amount <= 0)
            dic.Remove(itemId);
    }

    /// <summary>
    /// Adds to the bag; an item whose amount reaches 0 leaves it.
    /// </summary>
    public void AddPlayerItem(int itemId, int amount)
    {
        AddTo(playerItemDic, itemId, amount);
    }

    public PlayerItem GetPlayerItem(int itemId)
    {
        PlayerItem playerItem;
        playerItemDic.TryGetValue(itemId, out playerItem);
        return playerItem;
    }

    public Dictionary<int, PlayerItem> GetPlayerItemDic()
    {
        return playerItemDic;
    }

    /// <summary>
    /// Adds to the items taken into the next stage.
    /// </summary>
    public void AddPlayerGameItem(int itemId, int amount)
    {
        AddTo(playerGameItemDic, itemId, amount);
    }

    public Dictionary<int, PlayerItem> GetPlayerGameItemDic()
    {
        return playerGameItemDic;
    }

    /// <summary>
    /// A cannon the player does not have yet joins at level 1.
    /// </summary>
    public void AddPlayerCannon(int cannonId)
    {
        if (playerCannonList.Exists(c => c.CannonId == cannonId))
            return;
        playerCannonList.Add(new PlayerCannon { Id = cannonId, CannonId = cannonId, Level = 1 });
    }

    public List<PlayerCannon> PlayerCannonList
    {
        get { return playerCannonList; }
    }

    public CannonLevelInfo GetCurCannonLevelInfo()
    {
        PlayerCannon playerCannon = playerCannonList.Find(c => c.CannonId == CurCannonId);
        if (playerCannon == null)
            return null;
        return ResourcesMgr.Instance.GetCannon(CurCannonId).GetLevelInfo(playerCannon.Level);
    }

    /// <summary>
    /// Keeps a skill picked up in a stage (the pickups FIRE to COLORCHANGE are kept, not cast).
    /// </summary>
    public void AddSkill(Skill skill)
    {
        int count;
        skillDic.TryGetValue(skill, out count);
        skillDic[skill] = count + 1;
    }

    /// <summary>
    /// The skills picked up and kept, by skill.
    /// </summary>
    public int GetSkillCount(Skill skill)
    {
        int count;
        skillDic.TryGetValue(skill, out count);
        return count;
    }

    /// <summary>
    /// What the level of the cannon in use adds to a skill (its value for the skill's number in
    /// the catalogue), 0 when it adds nothing.
    /// </summary>
    public float GetSkillAdd(Skill skill)
    {
        float value;
        CannonLevelInfo info = GetCurCannonLevelInfo();
        if (info == null || !info.GetSkillValueDic().TryGetValue((int)skill, out value))
            return 0;
        return value;
    }

    /// <summary>
    /// Keeps the stage's record in its chapter, and moves the furthest chapter and stage on.
    /// </summary>
    public void AddPlayerStage(PlayerStage playerStage)
    {
        PlayerChapter chapter;
        if (!playerChapterDic.TryGetValue(playerStage.ChapterId, out chapter))
        {
            chapter = new PlayerChapter();
            chapter.Id = playerStage.ChapterId;
            playerChapterDic[chapter.Id] = chapter;
        }
        chapter.AddPlayerStage(playerStage);
        MaxChapterId = Math.Max(MaxChapterId, playerStage.ChapterId);
        MaxStageId = Math.Max(MaxStageId, playerStage.StageId);
    }

    /// <summary>
    /// The record of the stage with that index on the map, or null.
    /// </summary>
    public PlayerStage GetPlayerStage(int stageIndex)
    {
        foreach (PlayerChapter chapter in playerChapterDic.Values)
        {
            PlayerStage playerStage = chapter.GetPlayerStage(stageIndex);
            if (playerStage != null)
                return playerStage;
        }
        return null;
    }

    public int GetTotalStar()
    {
        int total = 0;
        foreach (PlayerChapter chapter in playerChapterDic.Values)
            foreach (PlayerStage playerStage in chapter.GetAllPlayerStages())
                total += playerStage.Star;
        return total;
    }

    public PlayerDAO GetPlayerDao()
    {
        return DAOFactory.CreatePlayerDAO();
    }

    /// <summary>
    /// Reads the state kept in local storage, or starts from the catalogue's starting values.
    /// </summary>
    private void Load()
    {
        ResourcesMgr resources = ResourcesMgr.Instance;
        MaxChapterId = 1;
        payserverIp = resources.PayServerIp;
        payserverPort = resources.PayServerPort;
        // The tokens of an earlier platform login, kept by the login receivers.
        if (PlayerPrefs.HasKey("openid"))
        {
            PlatformId = PlayerPrefs.GetString("openid");
            AccessToken = PlayerPrefs.GetString("access_token");
            PayToken = PlayerPrefs.GetString("pay_token");
            Pf = PlayerPrefs.GetString("pf");
            PfKey = PlayerPrefs.GetString("pfkey");
            IsCache = true;
        }
        Dictionary<string, object> data = MiniJSON.Json.Deserialize(PlayerPrefs.GetString(PrefsKey, null)) as Dictionary<string, object>;
        if (data == null)
        {
            Id = Guid.NewGuid().ToString("N");
            Name = (string)resources.GetStartValue("name");
            gold = Convert.ToInt32(resources.GetStartValue("gold"));
            diamond = Convert.ToInt32(resources.GetStartValue("diamond"));
            live = Convert.ToInt32(resources.GetStartValue("live"));
            LiveUpdateTime = DateTime.Now;
            CurChapter = 1;
            CurCannonId = Convert.ToInt32(resources.GetStartValue("cannonId"));
            AddPlayerCannon(CurCannonId);
            foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)resources.GetStartValue("items"))
                AddPlayerItem(int.Parse(kv.Key), Convert.ToInt32(kv.Value));
            foreach (DailyLogin dailyLogin in resources.DailyLoginList)
                dailyLoginDic[dailyLogin.Id] = dailyLogin.Id == 0 ? 2 : 3;
            GetPlayerDao().SaveData(this);
            return;
        }
        Id = (string)data["id"];
        Name = (string)data["name"];
        gold = Convert.ToInt32(data["gold"]);
        diamond = Convert.ToInt32(data["diamond"]);
        live = Convert.ToInt32(data["live"]);
        LiveUpdateTime = new DateTime(Convert.ToInt64(data["liveUpdateTime"]));
        CurChapter = Convert.ToInt32(data["curChapter"]);
        CurCannonId = Convert.ToInt32(data["curCannonId"]);
        GuideDone = (bool)data["guideDone"];
        StarBonus = Convert.ToInt32(data["starBonus"]);
        foreach (Dictionary<string, object> d in (List<object>)data["items"])
            AddPlayerItem(Convert.ToInt32(d["itemId"]), Convert.ToInt32(d["amount"]));
        foreach (Dictionary<string, object> d in (List<object>)data["gameItems"])
            AddPlayerGameItem(Convert.ToInt32(d["itemId"]), Convert.ToInt32(d["amount"]));
        foreach (Dictionary<string, object> d in (List<object>)data["cannons"])
            playerCannonList.Add(new PlayerCannon { Id = Convert.ToInt32(d["cannonId"]), CannonId = Convert.ToInt32(d["cannonId"]), Level = Convert.ToInt32(d["level"]) });
        foreach (Dictionary<string, object> d in (List<object>)data["stages"])
        {
            PlayerStage playerStage = new PlayerStage();
            playerStage.StageId = Convert.ToInt32(d["stageId"]);
            playerStage.ChapterId = Convert.ToInt32(d["chapterId"]);
            playerStage.Star = Convert.ToInt32(d["star"]);
            playerStage.Score = Convert.ToInt32(d["score"]);
            playerStage.Gold = Convert.ToInt32(d["gold"]);
            playerStage.Count = Convert.ToInt32(d["count"]);
            AddPlayerStage(playerStage);
        }
        foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)data["dailyLogin"])
            dailyLoginDic[int.Parse(kv.Key)] = Convert.ToInt32(kv.Value);
    }

    /// <summary>
    /// The state that local storage keeps, as JSON.
    /// </summary>
    public string ToJsonString()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["id"] = Id;
        data["name"] = Name;
        data["gold"] = gold;
        data["diamond"] = diamond;
        data["live"] = live;
        data["liveUpdateTime"] = LiveUpdateTime.Ticks;
        data["curChapter"] = CurChapter;
        data["curCannonId"] = CurCannonId;
        data["guideDone"] = GuideDone;
        data["starBonus"] = StarBonus;
        List<object> items = new List<object>();
        foreach (PlayerItem playerItem in playerItemDic.Values)
            items.Add(playerItem.ToJsonMap());
        data["items"] = items;
        List<object> gameItems = new List<object>();
        foreach (PlayerItem playerItem in playerGameItemDic.Values)
            gameItems.Add(playerItem.ToJsonMap());
        data["gameItems"] = gameItems;
        List<object> cannons = new List<object>();
        foreach (PlayerCannon playerCannon in playerCannonList)
            cannons.Add(new Dictionary<string, int> { { "cannonId", playerCannon.CannonId }, { "level", playerCannon.Level } });
        data["cannons"] = cannons;
        List<object> stages = new List<object>();
        foreach (PlayerChapter chapter in playerChapterDic.Values)
            foreach (PlayerStage playerStage in chapter.GetAllPlayerStages())
                stages.Add(playerStage.ToJsonMap());
        data["stages"] = stages;
        data["dailyLogin"] = dailyLoginDic;
        return MiniJSON.Json.Serialize(data);
    }
}
