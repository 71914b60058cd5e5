/*
 * Static helpers that tie Skill values to the player's owned items. They read ownership from the
 * Player singleton and item, level and cannon settings from the ResourcesMgr singleton. Most
 * lookups go through GetPlayerItemBySkill and fall back to 0, or do nothing, when the player owns
 * no matching item.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家技能道具工具类
/// </summary>
public class PlayerTool
{


    public PlayerTool()
    {
    }

    public static PlayerItem GetPlayerItemBySkill(Skill _skill)
    {
        PlayerItem item = null;
        Dictionary<int, PlayerItem> gameItemDic = Player.Instance.GetPlayerGameItemDic();
        if (gameItemDic.Count > 0)
        {
            // The loop doesn't stop at the first match, so when several owned items share the
            // skill, the last one in dictionary order is returned; with no match the result is
            // null.
            foreach (KeyValuePair<int, PlayerItem> entry in gameItemDic)
            {
                if (ResourcesMgr.Instance.GetItem(entry.Value.ItemId).SkillId == (int)_skill)
                {
                    item = entry.Value;
                }
            }
        }
        return item;
    }

    public static float GetBuffDelta(Skill _skill)
    {
        float value = 0;

        PlayerItem item = GetPlayerItemBySkill(_skill);
        if (item != null)
        {
            value = ResourcesMgr.Instance.GetItem(item.ItemId).PowerValue;
        }

        return value;
    }

    public static bool HasItem(int id)
    {
        bool hasItem = false;
        Player player = Player.Instance;
        foreach (KeyValuePair<int, PlayerItem> entry in player.GetPlayerGameItemDic())
        {
            // Looks up the item config by the dictionary key, whereas GetPlayerItemBySkill uses
            // the stored item's ItemId.
            Item i = ResourcesMgr.Instance.GetItem(entry.Key);
            if (i.SkillId == id)
            {
                hasItem = true;
            }
        }
        return hasItem;
    }

    public static void UseAllSkillItem()
    {

    }

    public static int GetSkillNum(Skill _skill)
    {
        int num = 0;
        PlayerItem item = GetPlayerItemBySkill(_skill);
        if (item != null)
        {
            num = item.Amount;
        }
        return num;
    }

    public static void AddSkillNum(Skill _skill, int num)
    {
        // Does nothing when the player owns no item for the skill.
        PlayerItem item = GetPlayerItemBySkill(_skill);
        if (item != null)
        {
            Player.Instance.AddPlayerGameItem(item.ItemId, num);
        }
    }

    public static float GetLevelScoreAdd(int level)
    {
        return ResourcesMgr.Instance.GetLevel(level).ScoreAddition;
    }

    public static Cannon GetCannonById(int cannonId)
    {
        Cannon cannon = null;
        // A linear scan in which the last cannon with a matching id wins; the result is null if
        // none matches.
        foreach (Cannon c in ResourcesMgr.Instance.CannonList)
        {
            if (c.Id == cannonId)
            {
                cannon = c;
            }
        }
        return cannon;
    }

}
