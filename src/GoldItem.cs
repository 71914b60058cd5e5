/// <summary>
/// A row of the gold shop's list (GoldItemMgr): a shop row whose grant the list's own
/// BonusDialog shows.
/// </summary>
public class GoldItem : ItemInfo
{
    public GoldItemMgr goldItemMgr;

    protected override BonusDialog GetBonusDialog()
    {
        return goldItemMgr.bonus;
    }
}
