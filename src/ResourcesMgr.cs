/*
 * Reads the game's catalogue JSON from Resources once, in Awake, and turns each top-level section
 * into a typed list that the getters below search. Until Awake has run, the lists are empty and
 * the getters that read the catalogue fail; Player.Load reads the start values, pay server address
 * and daily logins from here. Sections are parsed in a fixed order because item gifts resolve
 * their keys through GetItem, so items must come first. Fields missing from an entry read as 0, 0f
 * or an empty string through Int, Float and Str, while a missing section or required sub-key
 * throws. Most lookups scan a list and return its first match in catalogue order, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's catalogue, read once from Resources/catalogue.json: goods, items, skills, cannons,
/// star bonuses, stages, gold stages, player levels, tasks, gift packs, daily logins, the
/// starting values of a new player, the version and the servers' addresses.
/// </summary>
public class ResourcesMgr : Singleton<ResourcesMgr>
{
    /// <summary>
    /// The whole parsed JSON is kept so that GetStartValue and the version, platform and pay server
    /// getters can read top-level keys on each call.
    /// </summary>
    private Dictionary<string, object> catalogue;
    private List<Goods> goodsList = new List<Goods>();
    private List<Item> itemList = new List<Item>();
    private List<Cannon> cannonList = new List<Cannon>();
    private List<Star> starList = new List<Star>();
    private List<SkillInfo> skillInfoList = new List<SkillInfo>();
    private List<Stage> stageList = new List<Stage>();
    private List<GoldStage> goldStageList = new List<GoldStage>();
    private List<LevelInfo> levelList = new List<LevelInfo>();
    private List<Task> taskList = new List<Task>();
    private List<ItemGift> itemGiftList = new List<ItemGift>();
    private List<DailyLogin> dailyLoginList = new List<DailyLogin>();

    void Awake()
    {
        // Resources.Load returns null when no asset of that name is bundled, and text.text then
        // throws; the JSON root must be an object or the cast fails.
        TextAsset text = Resources.Load("catalogue") as TextAsset;
        catalogue = (Dictionary<string, object>)MiniJSON.Json.Deserialize(text.text);

        // Items are parsed first because the item gifts below look up their keys through GetItem,
        // which would find nothing on an empty list.
        foreach (Dictionary<string, object> d in List("items"))
        {
            itemList.Add(new Item {
                Id = Int(d, "id"), Name = Str(d, "name"), Description = Str(d, "description"), Img = Str(d, "img"),
                ItemType = Int(d, "itemType"), SkillId = Int(d, "skillId"), CannonId = Int(d, "cannonId"),
                PowerValue = Float(d, "powerValue") });
        }
        foreach (Dictionary<string, object> d in List("goods"))
        {
            // Only a showInShop of 1 gives true; 0, any other number or a missing key gives false.
            // The priceType and itemType numbers are cast straight to ItemType.
            goodsList.Add(new Goods {
                Id = Int(d, "id"), Name = Str(d, "name"), Price = Float(d, "price"), PayCode = Str(d, "payCode"),
                PriceType = (ItemType)Int(d, "priceType"), ItemType = (ItemType)Int(d, "itemType"),
                ItemId = Int(d, "itemId"), Amount = Int(d, "amount"), ShowInShop = Int(d, "showInShop") == 1 });
        }
        foreach (Dictionary<string, object> d in List("skillInfos"))
        {
            skillInfoList.Add(new SkillInfo { Id = Int(d, "id"), Name = Str(d, "name"), Description = Str(d, "description"), SkillType = Int(d, "skillType") });
        }
        foreach (Dictionary<string, object> d in List("cannons"))
        {
            Cannon cannon = new Cannon { Id = Int(d, "id") };
            foreach (Dictionary<string, object> l in (List<object>)d["levels"])
            {
                CannonLevelInfo info = new CannonLevelInfo { Level = Int(l, "level") };
                // Each key of skillValues is a skill number written as a string, so "3": 1.5
                // stores 1.5 under 3; Player.GetSkillAdd looks values up by (int)skill.
                foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)l["skillValues"])
                    info.GetSkillValueDic()[int.Parse(kv.Key)] = Convert.ToSingle(kv.Value);
                cannon.LevelInfoList.Add(info);
            }
            cannonList.Add(cannon);
        }
        foreach (Dictionary<string, object> d in List("stars"))
        {
            Star star = new Star { Amount = Int(d, "amount") };
            FillItemDic(star.ItemDic, d);
            starList.Add(star);
        }
        // Sorting by Amount puts the tiers in order from the fewest stars, as the StarList getter
        // promises, whatever order the JSON lists them in.
        starList.Sort((a, b) => a.Amount.CompareTo(b.Amount));
        foreach (Dictionary<string, object> d in List("stages"))
        {
            Stage stage = new Stage { ChapterId = Int(d, "chapterId"), StageId = Int(d, "stageId"), Type = Int(d, "type"),
                Kinds = Int(d, "kinds"), Balls = Int(d, "balls"), Waves = Int(d, "waves"), Speed = Float(d, "speed"),
                Time = Float(d, "time"), Goal = Int(d, "goal"), UnlockSkill = Int(d, "unlockSkill"),
                Boss = Str(d, "boss"), BossType = (BOSSTYPE)Int(d, "bossType"), FireType = (FIRETYPE)Int(d, "fireType"),
                FireCD = Float(d, "fireCD"), FireCount = Int(d, "fireCount"), BossHealth = Int(d, "bossHealth"),
                Paths = new List<List<Vector3>>(), Stars = new List<int>() };
            // Each path is a list of [x, y] pairs that become points with z 0, so [[10, 20], [30,
            // 40]] gives (10, 20, 0) then (30, 40, 0); extra numbers in a pair are ignored and a
            // pair with fewer than two throws.
            if (d.ContainsKey("paths"))
                foreach (List<object> path in (List<object>)d["paths"])
                    stage.Paths.Add(path.ConvertAll(p => new Vector3(Convert.ToSingle(((List<object>)p)[0]), Convert.ToSingle(((List<object>)p)[1]), 0)));
            if (d.ContainsKey("ringPaths"))
                foreach (List<object> path in (List<object>)d["ringPaths"])
                    stage.RingPaths.Add(path.ConvertAll(p => new Vector3(Convert.ToSingle(((List<object>)p)[0]), Convert.ToSingle(((List<object>)p)[1]), 0)));
            if (d.ContainsKey("rings"))
                foreach (Dictionary<string, object> r in (List<object>)d["rings"])
                    stage.Rings.Add(new RingRound { Balls = ((List<object>)r["balls"]).ConvertAll(Convert.ToInt32),
                        Shots = ((List<object>)r["shots"]).ConvertAll(Convert.ToInt32), FreeSkill = Int(r, "freeSkill"),
                        ConditionA = Int(r, "conditionA"), ConditionB = Int(r, "conditionB") });
            if (d.ContainsKey("stars"))
                foreach (object s in (List<object>)d["stars"])
                    stage.Stars.Add(Convert.ToInt32(s));
            if (d.ContainsKey("bonuses"))
                foreach (Dictionary<string, object> b in (List<object>)d["bonuses"])
                    stage.Bonuses.Add(new StageBonus { Skill = (Skill)Int(b, "skill"), Cleared = Int(b, "cleared"),
                        Pos = new Vector3(Float(b, "x"), Float(b, "y"), 0) });
            // Unlike paths, rings, stars and bonuses, victoryConditions is required: a stage
            // without it throws here and stops the whole load.
            foreach (object condition in (List<object>)d["victoryConditions"])
                stage.GetVictoryConditionList().Add(new VictoryCondition { Description = (string)condition });
            stageList.Add(stage);
        }
        foreach (Dictionary<string, object> d in List("goldStages"))
        {
            goldStageList.Add(new GoldStage { Index = Int(d, "index"), Gold = Int(d, "gold") });
        }
        foreach (Dictionary<string, object> d in List("levels"))
        {
            levelList.Add(new LevelInfo { Level = Int(d, "level"), ScoreAddition = Float(d, "scoreAddition") });
        }
        foreach (Dictionary<string, object> d in List("tasks"))
        {
            taskList.Add(new Task {
                Id = Int(d, "id"), Type = Int(d, "type"), Completion = Int(d, "completion"),
                Activeness = Int(d, "activeness") });
        }
        foreach (Dictionary<string, object> d in List("itemGifts"))
        {
            ItemGift gift = new ItemGift { ItemId = Int(d, "itemId") };
            foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)d["items"])
                gift.ItemDic[GetItem(int.Parse(kv.Key))] = Convert.ToInt32(kv.Value);
            itemGiftList.Add(gift);
        }
        foreach (Dictionary<string, object> d in List("dailyLogins"))
        {
            DailyLogin dailyLogin = new DailyLogin { Id = Int(d, "id") };
            FillItemDic(dailyLogin.ItemDic, d);
            dailyLoginList.Add(dailyLogin);
        }
    }

    /// <summary>
    /// A missing section throws KeyNotFoundException rather than giving an empty list.
    /// </summary>
    private List<object> List(string key)
    {
        return (List<object>)catalogue[key];
    }

    /// <summary>
    /// Convert.ToInt32 rounds a fractional JSON number to the nearest even integer, so 2.5 gives 2
    /// and 3.5 gives 4.
    /// </summary>
    private static int Int(Dictionary<string, object> d, string key)
    {
        object value;
        return d.TryGetValue(key, out value) ? Convert.ToInt32(value) : 0;
    }

    private static float Float(Dictionary<string, object> d, string key)
    {
        object value;
        return d.TryGetValue(key, out value) ? Convert.ToSingle(value) : 0f;
    }

    /// <summary>
    /// A value that is not a string, such as a number, throws InvalidCastException; a missing key
    /// gives an empty string.
    /// </summary>
    private static string Str(Dictionary<string, object> d, string key)
    {
        object value;
        return d.TryGetValue(key, out value) ? (string)value : string.Empty;
    }

    private static void FillItemDic(Dictionary<int, int> itemDic, Dictionary<string, object> d)
    {
        // The items object maps item ids written as strings to amounts, so {"101": 5} stores 5
        // under 101; a key that is not a number makes int.Parse throw.
        foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)d["items"])
            itemDic[int.Parse(kv.Key)] = Convert.ToInt32(kv.Value);
    }

    /// <summary>
    /// A value of the catalogue's section "start", the starting values of a new player.
    /// </summary>
    public object GetStartValue(string key)
    {
        // Throws when the start section or the key is missing; callers cast the result themselves,
        // as Player.Load does for gold, cannonId and items.
        return ((Dictionary<string, object>)catalogue["start"])[key];
    }

    public List<Goods> GoodsList
    {
        get { return goodsList; }
    }

    public List<Item> ItemList
    {
        get { return itemList; }
    }

    public List<Cannon> CannonList
    {
        get { return cannonList; }
    }

    /// <summary>
    /// Ascending Amount.
    /// </summary>
    public List<Star> StarList
    {
        get { return starList; }
    }

    public List<DailyLogin> DailyLoginList
    {
        get { return dailyLoginList; }
    }

    public int PublishPlatform
    {
        // Read from the parsed catalogue on each call; a missing key gives 0 here, and an empty
        // string for the version and pay server address.
        get { return Int(catalogue, "publishPlatform"); }
    }

    public string Version
    {
        get { return Str(catalogue, "version"); }
    }

    public string PayServerIp
    {
        get { return Str(catalogue, "payServerIp"); }
    }

    public int PayServerPort
    {
        get { return Int(catalogue, "payServerPort"); }
    }

    public Goods GetGoods(int goodsId)
    {
        // List.Find returns the first goods with that id in catalogue order, or null for an
        // unknown id.
        return goodsList.Find(g => g.Id == goodsId);
    }

    public Item GetItem(int itemId)
    {
        return itemList.Find(i => i.Id == itemId);
    }

    public ItemGift GetItemGiftByItemId(int itemId)
    {
        return itemGiftList.Find(g => g.ItemId == itemId);
    }

    public SkillInfo GetSkillInfo(int skillId)
    {
        return skillInfoList.Find(s => s.Id == skillId);
    }

    public Stage GetStage(int chapterId, int stageId)
    {
        // Both ids must match, so the same stage number can be reused across chapters.
        return stageList.Find(s => s.ChapterId == chapterId && s.StageId == stageId);
    }

    /// <summary>
    /// The stages of a chapter, in the catalogue's order.
    /// </summary>
    public List<Stage> GetChapterStages(int chapterId)
    {
        return stageList.FindAll(s => s.ChapterId == chapterId);
    }

    /// <summary>
    /// The type of the stage with that id, 0 when there is none.
    /// </summary>
    public int GetStageType(int level)
    {
        // Matches StageId only, so when several chapters share a stage id the first one in
        // catalogue order decides the type.
        Stage stage = stageList.Find(s => s.StageId == level);
        return stage == null ? 0 : stage.Type;
    }

    /// <summary>
    /// null when the map stage holds no gold.
    /// </summary>
    public GoldStage GetGoldStage(int index)
    {
        return goldStageList.Find(g => g.Index == index);
    }

    public Task GetTask(int taskId)
    {
        return taskList.Find(t => t.Id == taskId);
    }

    public LevelInfo GetLevel(int level)
    {
        return levelList.Find(l => l.Level == level);
    }

    public Cannon GetCannon(int cannonId)
    {
        // Player.GetCurCannonLevelInfo calls GetLevelInfo on this result directly, so every cannon
        // the player owns must be listed in the catalogue.
        return cannonList.Find(c => c.Id == cannonId);
    }
}
