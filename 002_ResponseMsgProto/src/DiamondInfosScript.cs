using UnityEngine;

/// <summary>
/// 刷新钻石数量,对应刷新的标签进行更次,当玩家钻石发生改变的时候
/// needRefreshDiamond是在把玩家的钻石数量变为服务器的值,或者是AddDiamond
/// 的时候进行修改
/// </summary>

public class DiamondInfosScript : MonoBehaviour 
{
	public UILabel diamondLabel;

	// Use this for initialization
	void Start () 
	{
		Refresh();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The flag is cleared after one refresh, so with several instances only the first to
		// update that frame sees it.
		if(Player.Instance.needRefreshDiamond)
		{
			Refresh();
			Player.Instance.needRefreshDiamond = false;
		}
	}


	public void Refresh()
	{
		diamondLabel.text = Player.Instance.GetDiamond() + string.Empty;
	}
	
}
