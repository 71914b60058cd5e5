using UnityEngine;

/// <summary>
/// 刷新钻石数量,对应刷新的标签进行更次,当玩家钻石发生改变的时候
/// needRefreshDiamond是在把玩家的钻石数量变为服务器的值,或者是AddDiamond
/// 的时候进行修改
/// </summary>

public class DiamondInfosScript : MonoBehaviour 
{
	public UILabel diamondLabel;
	private static int refreshFrame = -1;

	// Use this for initialization
	void Start () 
	{
		Refresh();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The first instance to see the flag clears it; the others refresh in the same frame.
		if(Player.Instance.needRefreshDiamond || refreshFrame == Time.frameCount)
		{
			Refresh();
			Player.Instance.needRefreshDiamond = false;
			refreshFrame = Time.frameCount;
		}
	}


	public void Refresh()
	{
		diamondLabel.text = Player.Instance.GetDiamond() + string.Empty;
	}
	
}
