/*
 * Holds the per-stage result fields shared by the player stage types and serializes them two ways:
 * as a hand-built JSON string and as a key-to-int Map. Both outputs use the same four keys,
 * stageId, star, score and count, so a change to one should be matched in the other.
 */
using System.Text;

public class PlayerBaseStage
{
	
	/// <summary>
	/// 关卡ID
	/// </summary>
	private int stageId;
	
	/// <summary>
	/// 分数
	/// </summary>
	private int score;
	
	/// <summary>
	/// 星数
	/// </summary>
	private int star;

    /// <summary>
    /// 第几次闯关成功
    /// </summary>
    private int count;

    public PlayerBaseStage() { }
	
	public int StageId
	{
	    get { return stageId; }
	    set { stageId = value; }
	}
	
	public int Score
	{
	    get { return score; }
	    set { score = value; }
	}
	
	public int Star
	{
	    get { return star; }
	    set { star = value; }
	}
    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    /// <summary>
    /// Writes the keys in a fixed order, with a comma after each key but the last; for stageId 3,
    /// star 2, score 150 and count 1 the result is {"stageId":3,"star":2,"score":150,"count":1}.
    /// This method is not virtual, so the PlayerStage version runs only through a PlayerStage-typed
    /// reference.
    /// </summary>
    public string ToJsonString() {
        StringBuilder builder = new StringBuilder();
        builder.Append("{");

        // stageId
        builder.Append('"');
        builder.Append("stageId");
        builder.Append('"');
        builder.Append(":");
        builder.Append(StageId);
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


        //count
        builder.Append('"');
        builder.Append("count");
        builder.Append('"');
        builder.Append(":");
        builder.Append(Count);

        builder.Append("}");

        return builder.ToString();
    }

    public Map<string, int> ToJsonMap() {
        Map<string, int> map = new Map<string, int>();
        map.Put("stageId", StageId);
        map.Put("star", Star);
        map.Put("score", Score);
        map.Put("count", Count);
        return map;
    }
}
