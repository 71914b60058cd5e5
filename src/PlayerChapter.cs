/*
 * Groups a chapter's player stages in a dictionary keyed by StageId. AddPlayerStage inserts a new
 * stage or, for an id already present, replaces the stored stage; GetPlayerStage returns null for
 * an unknown id.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家章节实体类
/// </summary>
public class PlayerChapter
{
	
	/// <summary>
	/// 章节ID
	/// </summary>
	private int id;
	
	/// <summary>
	/// 玩家关卡集合
	/// </summary>
	private Dictionary<int, PlayerStage> playerStages = new Dictionary<int, PlayerStage>();

    public PlayerChapter() { }
	
	public int Id
	{
	    get { return id; }
	    set { id = value; }
	}
	
	public void AddPlayerStage(PlayerStage playerStage)
	{
	    if (!playerStages.ContainsKey(playerStage.StageId))
	    {
	        playerStages.Add(playerStage.StageId, playerStage);
	    }
	    else 
	    {
	        playerStages[playerStage.StageId] = playerStage;
	    }
	}
	
	public PlayerStage GetPlayerStage(int stageId)
	{
	    if (playerStages.ContainsKey(stageId))
	    {
	        return playerStages[stageId];
	    }
	    return null;
	}
	
	/// <summary>
	/// Returns the dictionary's live value view, so adding a stage while this view is being
	/// enumerated throws.
	/// </summary>
	public Dictionary<int,PlayerStage>.ValueCollection GetAllPlayerStages()
	{
	    return playerStages.Values;
	}
}
