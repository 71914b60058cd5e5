using UnityEngine;
/// <summary>
/// 当选中的时候，应该调用Refresh并为true，或者也可以用new方式被调用
/// </summary>
public class FriendModeButtonScript : MonoBehaviour 
{
	public UISprite choiceSprite;
	public UISprite unchoiceSprite;
	public UILabel dayLabel;
	public UILabel weekLabel;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void Refresh(bool choice)
	{
		// Selected shows the week label and unselected shows the day label; the sprite pair flips
		// with it.
		if(choice)//选中状态
		{
			choiceSprite.gameObject.SetActive(true);
			unchoiceSprite.gameObject.SetActive(false);
			dayLabel.gameObject.SetActive(false);
			weekLabel.gameObject.SetActive(true);
		}
		else//非选中状态
		{
			choiceSprite.gameObject.SetActive(false);
			unchoiceSprite.gameObject.SetActive(true);
			dayLabel.gameObject.SetActive(true);
			weekLabel.gameObject.SetActive(false);
		}
	}
}
