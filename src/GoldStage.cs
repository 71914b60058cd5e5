/// <summary>
/// 金币关: a map stage that holds gold to collect.
/// </summary>
public class GoldStage
{
    /// <summary>
    /// The stage's index on the map.
    /// </summary>
    public int Index { get; set; }
    public int Gold { get; set; }
}
