/// <summary>
/// 玩家关卡实体类
/// </summary>
public class PlayerBossStage : PlayerBaseStage
{
	
	/// <summary>
	/// Adds nothing to the base class; boss stages serialize with the base four keys only.
	/// </summary>
	public PlayerBossStage() { }
		
}
