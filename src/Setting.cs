/*
 * Drives a settings menu: a toggle button slides a panel in and out and then reveals the panel's
 * buttons one after another. The music and sound flags are stored in PlayerPrefs and applied to
 * SoundMgr. settingButtonSwitch acts as a lock that is false while a slide runs, so Open and Close
 * return at once and OnTap does nothing until the slide's callback sets it back. Punch tweens
 * started on opening are tracked by name so the next opening can stop them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Setting : MonoBehaviour
{
	private GameObject settingPanelObj;
	private UIButton infoButton;
	private UIButton musicButton;
	private UIButton helpButton;
	private UIButton voiceButton;
	private UIButton settingButton;
	/// <summary>
	/// Stored as 1 for on and 0 for off; any value other than 1 is treated as off.
	/// </summary>
	private int musicFlag;
	private int voiceFlag;
	private GameObject settingHelpObj;
	private GameObject settingInfoObj;
	/// <summary>
	/// Maps each punched button's name to its object. Names are the keys, so the buttons need
	/// distinct names, and Dictionary.Add throws on a repeated name until StopITween clears the
	/// map.
	/// </summary>
	private Dictionary<string,GameObject> iTweenObjDic =  new Dictionary<string,GameObject>();
	private bool settingButtonSwitch = true;
	// Use this for initialization
	void Start () 
	{
		// A missing key defaults to 1, so music and sound start on.
		musicFlag = PlayerPrefs.GetInt ("musicFlag", 1);
		voiceFlag = PlayerPrefs.GetInt ("voiceFlag", 1);
		settingPanelObj = transform.Find ("SettingPanel").gameObject;
		settingButton = transform.Find ("SettingButton").GetComponent<UIButton> ();
		musicButton = transform.Find ("SettingPanel/Button-Music").GetComponent<UIButton> ();
		voiceButton = transform.Find ("SettingPanel/Button-Voice").GetComponent<UIButton> ();
		infoButton = transform.Find ("SettingPanel/Button-Info").GetComponent<UIButton> ();
		helpButton = transform.Find ("SettingPanel/Button-Help").GetComponent<UIButton> ();
		settingHelpObj = GameObject.Find ("/UIRoot/Camera/Panel/CenterAnchor").transform.Find ("Setting/SettingHelp").gameObject;
		settingInfoObj = GameObject.Find ("/UIRoot/Camera/Panel/CenterAnchor").transform.Find ("Setting/SettingInfo").gameObject;
		
		settingPanelObj.GetComponent<ScreenRaycaster> ().Cameras = new Camera[]{GameObject.Find("/UIRoot/Camera").GetComponent<Camera>()};

		// Each button gets a fresh onClick list, which replaces any handlers already assigned to
		// it.
		List<EventDelegate> list = new List<EventDelegate> ();
		EventDelegate ed = new EventDelegate (Open);
		list.Add (ed);
		settingButton.onClick = list;

		List<EventDelegate> list2 = new List<EventDelegate> ();
		EventDelegate ed2 = new EventDelegate (MusicButtonClick);
		list2.Add (ed2);
		musicButton.onClick = list2;

		List<EventDelegate> list4 = new List<EventDelegate> ();
		EventDelegate ed4 = new EventDelegate (VoiceButtonClick);
		list4.Add (ed4);
		voiceButton.onClick = list4;

		// Applies the stored flags once so SoundMgr and the button sprites match them before any
		// click.
		MusicSwitch ();
		VoiceSwitch ();

		List<EventDelegate> list3 = new List<EventDelegate> ();
		EventDelegate ed3 = new EventDelegate (HelpButtonClick);
		list3.Add (ed3);
		helpButton.onClick = list3;

		List<EventDelegate> list5 = new List<EventDelegate> ();
		EventDelegate ed5 = new EventDelegate (InfoButtonClick);
		list5.Add (ed5);
		infoButton.onClick = list5;

		// The lock is still true here, so the panel slides out to (-150,-150) and is hidden; the
		// menu starts closed.
		Close ();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void Open()
	{
		if (!settingButtonSwitch) {
			return;
		}
		if (!settingPanelObj.activeSelf) 
		{
			// Registered under this component's ToString key; Close removes the same key.
			LevelChooseController.PutForbitDic(this.ToString(), 1);
			// Stops and forgets the punch tweens from the previous opening so their names can be
			// added to the map again.
			StopITween();
			settingButtonSwitch = false;
			settingPanelObj.SetActive (true);
			settingButton.transform.localScale = Vector3.one;
			// Voice is not hidden, because its chain scales it up from zero instead; music, help
			// and info stay hidden until their turn.
			musicButton.gameObject.SetActive (false);
			helpButton.gameObject.SetActive (false);
			infoButton.gameObject.SetActive (false);

			float time = 0.1f;
			// Slides the panel from (-150,-150) to (50,50) in 0.15 s. Its callback unlocks, then
			// scales the buttons up in the order voice, music, help, info, 0.1 s each, and each
			// step activates the next button. Each button punches once its own scale-up ends; the
			// setting button punches as soon as the slide ends.
			TweenUtil.AddTweenPosition(settingPanelObj, new Vector3(-150,-150,0), new Vector3(50,50,0), 0.15f, delegate()
			{
				settingButtonSwitch = true;
				TweenUtil.AddTweenScale(voiceButton.gameObject, Vector3.zero, Vector3.one, time, delegate() 
				{
					musicButton.gameObject.SetActive(true);
					TweenUtil.AddTweenScale(musicButton.gameObject, Vector3.zero, Vector3.one, time, delegate() 
					{
						helpButton.gameObject.SetActive(true);
						TweenUtil.AddTweenScale(helpButton.gameObject, Vector3.zero, Vector3.one, time, delegate() 
						{
							infoButton.gameObject.SetActive(true);
							TweenUtil.AddTweenScale(infoButton.gameObject, Vector3.zero, Vector3.one, time, delegate() 
							{
								iTween.PunchScale(infoButton.gameObject,iTween.Hash("amount",new Vector3(1,1,1),"time",0.5f,"name",infoButton.name));
								iTweenObjDic.Add(infoButton.name, infoButton.gameObject);
							});
							iTween.PunchScale(helpButton.gameObject,iTween.Hash("amount",new Vector3(1,1,1),"time",0.5f,"name",helpButton.name));
							iTweenObjDic.Add(helpButton.name, helpButton.gameObject);
							// Removes the TweenScale left on the button once its scale-up has
							// finished.
							Destroy(helpButton.GetComponent<TweenScale>());
						});
						iTween.PunchScale(musicButton.gameObject,iTween.Hash("amount",new Vector3(1,1,1),"time",0.5f,"name",musicButton.name));
						iTweenObjDic.Add(musicButton.name, musicButton.gameObject);
						Destroy(musicButton.GetComponent<TweenScale>());
					});
					iTween.PunchScale(voiceButton.gameObject,iTween.Hash("amount",new Vector3(1,1,1),"time",0.5f,"name",voiceButton.name));
					iTweenObjDic.Add(voiceButton.name, voiceButton.gameObject);
					Destroy(voiceButton.GetComponent<TweenScale>());
				});
				iTween.PunchScale(settingButton.gameObject,iTween.Hash("amount",new Vector3(0.8f,0.8f,1),"time",1f,"name",settingButton.name));
				iTweenObjDic.Add(settingButton.name, settingButton.gameObject);
			});
		}
		else
		{
			Close();
		}
	}

	/// <summary>
	/// Stops every tracked punch by object and name, then empties the map.
	/// </summary>
	private void StopITween()
	{
		foreach(KeyValuePair<string,GameObject> kv in iTweenObjDic)
		{
			iTween.StopByName(kv.Value, kv.Key);
		}
		iTweenObjDic.Clear ();
	}

	public void Close()
	{
		if (!settingButtonSwitch) {
			return;
		}
		settingButtonSwitch = false;
		// Slides from (65,65) back to (-150,-150) in 0.15 s; only the callback unlocks and hides
		// the panel.
		TweenUtil.AddTweenPosition (settingPanelObj, new Vector3 (65, 65, 0), new Vector3 (-150, -150, 0), 0.15f, delegate() 
		{
			settingButtonSwitch = true;
			settingPanelObj.SetActive (false);
		});
		// Unregistered at once, not when the slide ends.
		LevelChooseController.RemoveForbitDic(this.ToString());
	}

	public bool settingPanelActiveSelf
	{
		get
		{
			return settingPanelObj.activeSelf;
		}
	}

	public bool SettingButtonSwitch
	{
		get
		{
			return settingButtonSwitch;
		}
	}

	public void VoiceButtonClick()
	{
		// Stops any punch under this button's name and resets the scale, so the new punch starts
		// from rest instead of stacking on the old one.
		iTween.StopByName(voiceButton.gameObject, voiceButton.name);
		voiceButton.transform.localScale = Vector3.one;
		iTween.PunchScale(voiceButton.gameObject,iTween.Hash("amount",new Vector3(0.5f,0.5f,1),"time",0.8f,"name",voiceButton.name));
		// Toggles the flag: (1+1)%2 is 0 and (0+1)%2 is 1. The result is saved before it is
		// applied.
		voiceFlag = (voiceFlag + 1) % 2;
		PlayerPrefs.SetInt ("voiceFlag", voiceFlag);
		VoiceSwitch ();
	}

	public void MusicButtonClick()
	{
		iTween.StopByName(musicButton.gameObject, musicButton.name);
		musicButton.transform.localScale = Vector3.one;
		iTween.PunchScale(musicButton.gameObject,iTween.Hash("amount",new Vector3(0.5f,0.5f,1),"time",1f,"name",musicButton.name));
		musicFlag = (musicFlag + 1) % 2;
		PlayerPrefs.SetInt ("musicFlag", musicFlag);
		MusicSwitch ();
	}

	public void HelpButtonClick()
	{
		iTween.StopByName(helpButton.gameObject, helpButton.name);
		helpButton.transform.localScale = Vector3.one;
		iTween.PunchScale(helpButton.gameObject,iTween.Hash("amount",new Vector3(0.5f,0.5f,1),"time",1f,"name",helpButton.name));
		settingHelpObj.SetActive (true);
	}

	public void InfoButtonClick()
	{
		iTween.StopByName(infoButton.gameObject, infoButton.name);
		infoButton.transform.localScale = Vector3.one;
		iTween.PunchScale(infoButton.gameObject,iTween.Hash("amount",new Vector3(0.5f,0.5f,1),"time",1f,"name",infoButton.name));
		settingInfoObj.SetActive (true);
	}

	private void VoiceSwitch()
	{
		if (voiceFlag == 1) 
		{
			SoundMgr.Instance.SetAudioOn(true);
			voiceButton.GetComponentInChildren<UISprite> ().spriteName = "btn-setting-voice-open";
		} 
		else 
		{
			SoundMgr.Instance.SetAudioOn(false);
			voiceButton.GetComponentInChildren<UISprite> ().spriteName = "btn-setting-voice-close";
		}
	}

	private void MusicSwitch()
	{
		if (musicFlag == 1) 
		{
			SoundMgr.Instance.SetMusicOn(true);
			musicButton.GetComponentInChildren<UISprite> ().spriteName = "btn-setting-music-open";
		} 
		else 
		{
			SoundMgr.Instance.SetMusicOn(false);
			musicButton.GetComponentInChildren<UISprite> ().spriteName = "btn-setting-music-close";
		}
	}

	public void OnTap(TapGesture e)
	{
		// Acts only when unlocked and with the panel shown. A tap on nothing, or on any object
		// except the music and voice buttons, closes the panel, so those two toggles keep it open.
		if(settingButtonSwitch && settingPanelActiveSelf)
		{
			if(e.Selection != null)
			{
				string selectionName = e.Selection.name;
				if(selectionName.Equals("Button-Music") || selectionName.Equals("Button-Voice"))
				{
					return;
				}
			}
			Close();
		}
	}
}
