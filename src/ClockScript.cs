using UnityEngine;

/// <summary>
/// 计时器脚本,刷新方式为Refresh
/// sprite必须以数字命名
/// </summary>

public class ClockScript : MonoBehaviour 
{
	public UISprite minutesSprite;
	public UISprite seconds1Sprite;
	public UISprite seconds2Sprite;


	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Sprites must be named after digits; seconds are split into tens and ones, e.g. 47 gives "4"
	/// and "7". Minutes use one sprite, so values over 9 need a sprite with that name.
	/// </summary>
	public void Refresh(int minutes, int seconds)
	{
		minutesSprite.spriteName = minutes + string.Empty;
		seconds1Sprite.spriteName = (seconds / 10) + string.Empty;
		seconds2Sprite.spriteName = (seconds % 10) + string.Empty;
	}
}
