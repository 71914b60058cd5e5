/*
 * Tutorial speech overlay. ShowTalkAt and ShowPicWithText freeze the monsters, show a bubble or a
 * picture, and set the static IsShowing flag. A "FingerMessage" broadcast then hides both and
 * unfreezes the monsters.
 */
using UnityEngine;

public class TalkingPanel : MonoBehaviour {
	public GameObject talkObj;
	public UILabel talkText;

	public UILabel picText;
	public UISprite sprs;
	
	public static bool IsShowing = false;

	void Start () {
		talkObj.SetActive(false);
		sprs.gameObject.SetActive(false);
		Messenger.AddListener("FingerMessage",OnFingerUp);
	}

	void OnDestroy ()
	{
		Messenger.RemoveListener("FingerMessage",OnFingerUp);
	}

	public void OnButtonPress ()
	{
		try {
			Messenger.Broadcast("OnTalkingPanelButton");
		}catch {
		}
	}

	public void ShowTalkAt (Vector3 _pos,string _text,bool isLocal)
	{
		MonsterListMgr.Instance.OnFrozenByTutorial();
		talkObj.SetActive(true);
		IsShowing = true;
		// isLocal picks whether _pos is relative to the parent or given in world space.
		if(isLocal)
		{
			talkObj.transform.localPosition = _pos;
		}
		else
		{
			talkObj.transform.position = _pos;
		}
		talkText.text = _text;
	}

	public void ShowPicWithText (int _picIndex,string _text)
	{
		sprs.gameObject.SetActive(true);
		MonsterListMgr.Instance.OnFrozenByTutorial();
		IsShowing = true;
		picText.text = _text;
	}

	void OnFingerUp ()
	{
		// While the skill tutorial runs, finger-up leaves the overlay and the freeze in place so
		// that SkillShower.OnTutorialUse can end them.
		if (SkillShower.isSkillTutorial == true) {
			return;
		}

		IsShowing = false;
		MonsterListMgr.Instance.DisFrozen();
		sprs.gameObject.SetActive(false);
		talkObj.SetActive(false);
		// Besides being deactivated, the bubble is parked far out of view at local y 10000.
		talkObj.transform.localPosition = Vector3.up*10000.0f;
		talkText.text = string.Empty;
	}
}
