/// <summary>
/// Kinds of item and of goods; Item.ItemType holds the number.
/// </summary>
public enum ItemType
{
    Live = 1,
    Gold = 2,
    Diamond = 3,
    Skill = 4,
    Cannon = 5,
    CannonLevelUp = 6
}

/// <summary>
/// 道具: anything the player can own, from gold to skill items and cannons.
/// </summary>
public class Item
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Icon sprite name.
    /// </summary>
    public string Img { get; set; }
    /// <summary>
    /// The ItemType number.
    /// </summary>
    public int ItemType { get; set; }
    /// <summary>
    /// The skill the item gives, 0 for none.
    /// </summary>
    public int SkillId { get; set; }
    /// <summary>
    /// The cannon a cannon item grants.
    /// </summary>
    public int CannonId { get; set; }
    public float PowerValue { get; set; }
}
