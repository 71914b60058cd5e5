/*
 * Sets up the info panel once in Start. It writes the version label, gives the background, bottom
 * sprite, labels, logos and button fixed sizes and positions, and builds the description text with
 * a company name joined in. While enabled, it is registered with LevelChooseController under its
 * ToString key.
 */
using UnityEngine;

public class SettingInfo : MonoBehaviour
{
	public UILabel descriptionLabel;
	public UILabel versionLabel;
	public GameObject companyLogosObj;
	public UISprite backgroundSprite;
	public UISprite bottomSprite;
	public UIButton button;
	// Use this for initialization
	void Start () 
	{
		versionLabel.text = "当前版本：" + ResourcesMgr.Instance.Version;
		string company = "中国移动";

		backgroundSprite.height = 630;
		backgroundSprite.width = 560;
		bottomSprite.height = 410;
		bottomSprite.width = 492;
		backgroundSprite.transform.localPosition = new Vector3(0, 66, 0);
		bottomSprite.transform.localPosition = new Vector3(0, -6, 0);
		descriptionLabel.gameObject.SetActive(false);
		versionLabel.transform.localPosition = new Vector3(-150, -110, 0);
		companyLogosObj.transform.localPosition = new Vector3(0, 95, 0);
		button.transform.localPosition = new Vector3(0, -192, 0);
		// Moves the whole panel down by 66, while the background sprite inside it is raised by 66.
		base.gameObject.transform.localPosition = new Vector3(0, -66, 0);

		descriptionLabel.text = "本游戏的版权归示例游戏有限公司所有，游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，"
			+ company +"对此不承担任何法律责任。";
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnEnable()
	{
		LevelChooseController.PutForbitDic(this.ToString(), 1);
	}
	
	void OnDisable()
	{
		LevelChooseController.RemoveForbitDic(this.ToString());
	}

	public void Close()
	{
		gameObject.SetActive (false);
	}

}
