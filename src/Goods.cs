/// <summary>
/// 商品: what the shop sells. Goods with a PayCode are paid with real money through the platform;
/// the others cost Price in the currency PriceType names (gold or diamonds).
/// </summary>
public class Goods
{
    public int Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Yuan for real-money goods, else gold or diamonds.
    /// </summary>
    public float Price { get; set; }
    public ItemType PriceType { get; set; }
    public string PayCode { get; set; }
    public ItemType ItemType { get; set; }
    /// <summary>
    /// The item granted, Amount of it.
    /// </summary>
    public int ItemId { get; set; }
    public int Amount { get; set; }
    public bool ShowInShop { get; set; }
}
