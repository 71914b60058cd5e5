/*
 * Shows one skill in the help list: Refresh takes a SkillInfo, uses the image of the first item
 * carrying that skill, and fills the name and description labels.
 */
using UnityEngine;

public class SettingHelpCell : Cell
{
	private UISprite skillItemSprite;
	private UILabel nameLabel;
	private UILabel descriptionLabel;
	private bool isInited = false;

	// Use this for initialization
	void Start () 
	{
		if (!isInited) 
		{
			skillItemSprite = transform.Find("ItemSkill").GetComponent<UISprite>();
			nameLabel = transform.Find("NameLabel").GetComponent<UILabel>();
			descriptionLabel = transform.Find("DescriptionLabel").GetComponent<UILabel>();
			isInited = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public override void Refresh(object obj)
	{
		// Refresh can arrive before Unity calls Start, so the child lookups run here first;
		// isInited stops them from running twice.
		if (!isInited) 
		{
			Start();
		}
		SkillInfo skillInfo = (SkillInfo)obj;
		foreach (Item item in ResourcesMgr.Instance.ItemList) {
			// If no item matches, the sprite keeps its previous name.
			if(item.SkillId == skillInfo.Id)
			{
				skillItemSprite.spriteName = item.Img;
				break;
			}
		}
		nameLabel.text = skillInfo.Name;
		descriptionLabel.text = skillInfo.Description;
	}

}
