/*
 * Fills one star bonus entry once in Start, from the item for ItemId and from Amount. The amount
 * is shown as "x " plus the number, for example "x 3".
 */
using UnityEngine;

public class StarBonus : MonoBehaviour
{
	private int itemId;
	private int amount;
	public UISprite sprite;
	public UILabel numberLabel;
	public UILabel nameLabel;

	// Use this for initialization
	void Start ()
	{
		Item item = ResourcesMgr.Instance.GetItem (itemId);
		if (item != null) 
		{
			Debugger.Log("itemId: " + item.Id + ", itemName: " + item.Name);
			sprite.spriteName = item.Img;
			nameLabel.text = item.Name;
			// Only items 40, 41 and 42 get a fixed 100 by 72 size; all other items keep the
			// sprite's set size.
			if(item.Id == 40 || item.Id == 41 || item.Id == 42)
			{
				sprite.width = 100;
				sprite.height = 72;
			}
		}
		numberLabel.text = "x " + amount.ToString ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public int ItemId 
	{
		get 
		{
			return itemId;
		}
		
		set 
		{
			itemId = value;
		}
	}

	public int Amount 
	{
		get 
		{
			return amount;
		}
		
		set 
		{
			amount = value;
		}
	}
}
