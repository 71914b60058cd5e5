/*
 * Shows how charged the skill button is. SetShow fills the progress sprite: at full charge it
 * lights the glow, and otherwise it clears the glow. OnStarFull also runs on the "StarFull"
 * message, and on levels 4 to 8 it shows a tutorial hand. OnTutorialUse dismisses that hand and
 * unfreezes the monsters.
 */
using UnityEngine;

public class SkillShower : MonoBehaviour {
	public UISprite[] stars;
	public UISprite progSpr;
	public TweenAlpha progAlpha;
	public GameObject lightObj;
	public UISprite skillSpr;
	public GameObject hand;

	/// <summary>
	/// Static flag shared with TalkingPanel, which ignores finger-up while it is true; it is reset
	/// to false in Start and in OnTutorialUse.
	/// </summary>
	public static bool isSkillTutorial = false;

	// Use this for initialization
	void Start () {
		isSkillTutorial = false;
		lightObj.SetActive(false);
		hand.SetActive(false);

		ShowStars(0);

		Messenger.AddListener("StarFull",OnStarFull);
	}

	void OnDestroy ()
	{
		// The removal is wrapped so that an exception from Messenger during teardown cannot escape
		// OnDestroy.
		try {
			Messenger.RemoveListener("StarFull",OnStarFull);
		} catch {
		}
	}

	void OnStarFull ()
	{
		if (LevelMgr.Instance.GetCurLevel() >=4 && LevelMgr.Instance.GetCurLevel() <=8) {
			hand.SetActive(true);
		}
		lightObj.SetActive(true);
	}

	void EndPlay ()
	{
		if (LevelMgr.Instance.GetCurLevel() >= 4 && LevelMgr.Instance.GetCurLevel() <= 8) {
			hand.SetActive(false);
		}

		progAlpha.value = 0;
		progAlpha.enabled = false;

		lightObj.SetActive(false);
	}

	public void SetSkill (Skill _skill)
	{
		skillSpr.spriteName = _skill.ToString();
		// REPLACEBALL overrides the enum-name sprite with "COLORCHANGE".
		if (_skill == Skill.REPLACEBALL) {
			skillSpr.spriteName = "COLORCHANGE";
		}
	}

	public void OnTutorialUse ()
	{
		if (hand.activeSelf == true) {
			MonsterListMgr.Instance.DisFrozen();
			hand.SetActive(false);
			isSkillTutorial = false;
		}
	}

	/// <summary>
	/// Activates the first n of three stars: n of 0 hides all of them, and n above 3 shows all
	/// three. stars needs at least three entries.
	/// </summary>
	void ShowStars (int n)
	{
		for(int i = 0;i < 3;i++)
		{
			if (i < n) {
				stars[i].gameObject.SetActive(true);
			}
			else
			{
				stars[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// prog is a fill fraction. At 1 or more the glow turns on; below 1, EndPlay resets the fade
	/// tween's value to 0 and disables it.
	/// </summary>
	public void SetShow (float prog)
	{
		progSpr.fillAmount = prog;
		if (prog >= 1) {
			OnStarFull();
		}
		else
		{
			EndPlay();
		}
	}

	public void SetLightShow (bool isShow)
	{
		lightObj.SetActive(isShow);
	}
}
