/*
 * Fills a skill panel's icon and two labels directly from the given strings, without any lookup.
 */
using UnityEngine;

public class SkillInfos : MonoBehaviour 
{
    public UISprite skillSprite;
    public UILabel nameLabel;
	public UILabel infoLabel;

	public void SetUp(string spriteStr, string nameStr, string infoStr)
	{
        skillSprite.spriteName = spriteStr;
        nameLabel.text = nameStr;
		infoLabel.text = infoStr;
	}

	void Start () 
	{
	
	}
}
