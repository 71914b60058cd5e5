/*
 * Fills one bonus entry once, in Start, from the item found for ItemId and from Amount, so both
 * must be set before Start runs.
 */
using UnityEngine;

public class EverydayBonus : MonoBehaviour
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
		// With no item found, only the amount label is filled.
		if (item != null) 
		{
			sprite.spriteName = item.Img;
			nameLabel.text = item.Name;

			UISpriteData spriteData = sprite.atlas.GetSprite(item.Img);
			// This is width over height. A 200x100 sprite gives 2, so it is drawn at 100x50. A
			// 50x100 sprite gives 0.5, so it is drawn at 50x100. A square sprite stays at 100x100.
			float scale = (float)spriteData.width / (float)spriteData.height;
			if(scale > 1f)
			{
				sprite.width = 100;
				sprite.height = (int)(100f / scale);
			}
			else
			{
				sprite.width = (int)(100 * scale);
				sprite.height = 100;
			}
		}
		numberLabel.text = amount.ToString ();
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
