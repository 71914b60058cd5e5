/*
 * Extends the base stage record with the chapter id and the gold earned, and serializes all six
 * values. ToJsonString rebuilds the whole string by hand, while ToJsonMap starts from the base map
 * and adds the two extra keys.
 */
using System.Text;

/// <summary>
/// 玩家关卡实体类
/// </summary>
public class PlayerStage : PlayerBaseStage
{
	/// <summary>
	/// 章节ID
	/// </summary>
	private int chapterId;
	
	/// <summary>
	/// 金币数量
	/// </summary>
	private int gold;

    public PlayerStage() { }
		
	public int ChapterId
	{
	    get { return chapterId; }
	    set { chapterId = value; }
	}
	
	public int Gold
	{
	    get { return gold; }
	    set { gold = value; }
	}
	
    /// <summary>
    /// Hides rather than overrides the base method, because the base method isn't virtual, so a
    /// PlayerStage held as a PlayerBaseStage serializes only four keys. The output order is
    /// stageId, chapterId, star, score, gold and count, for example
    /// {"stageId":3,"chapterId":1,"star":2,"score":150,"gold":20,"count":1}.
    /// </summary>
    public string ToJsonString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("{");

        // stageId
        builder.Append('"');
        builder.Append("stageId");
        builder.Append('"');
        builder.Append(":");
        builder.Append(StageId);
        builder.Append(",");

        // chapterId
        builder.Append('"');
        builder.Append("chapterId");
        builder.Append('"');
        builder.Append(":");
        builder.Append(ChapterId);
        builder.Append(",");

        // star
        builder.Append('"');
        builder.Append("star");
        builder.Append('"');
        builder.Append(":");
        builder.Append(Star);
        builder.Append(",");

        // score
        builder.Append('"');
        builder.Append("score");
        builder.Append('"');
        builder.Append(":");
        builder.Append(Score);
        builder.Append(",");

        // gold
        builder.Append('"');
        builder.Append("gold");
        builder.Append('"');
        builder.Append(":");
        builder.Append(Gold);
        builder.Append(",");

        //count
        builder.Append('"');
        builder.Append("count");
        builder.Append('"');
        builder.Append(":");
        builder.Append(Count);

        builder.Append("}");

        return builder.ToString();
    }

    /// <summary>
    /// Also hidden with new, so the same rule about the reference type applies.
    /// </summary>
    public new Map<string, int> ToJsonMap()
    {
        Map<string, int> map = base.ToJsonMap();
        map.Put("chapterId", ChapterId);
        map.Put("gold", Gold);

        return map;
    }
}
