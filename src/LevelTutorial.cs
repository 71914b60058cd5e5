/*
 * Runs a step-numbered tutorial whose steps a subclass defines in the virtual StepCheck. Start
 * finds the scene objects by name, hides the talking panel, and subscribes StepCheck to
 * "TutorialStart" and OnTalkingPanelButton to "OnTalkingPanelButton"; OnDestroy removes both.
 * Steps advance through StepAdd, which increments step and then calls StepCheck. StepAdd is
 * triggered by the continue button, by timed Invoke calls, by SpeedCheck polling, or by an aim
 * test in CheckPos.
 */
using UnityEngine;

public class LevelTutorial : MonoBehaviour 
{	
	public bool takeShootPoint = false;
	protected GameObject inGameHand;
	protected GameObject uiHand;
	protected GameObject panelObj;
	protected GameObject upPanel;
	protected GameObject dotObj;
	protected GameObject btnObj;
	protected UILabel talkingLabel;
	protected Transform firstT;
	protected Transform secondT;
	protected Transform middleT;
	protected int step;
	/// <summary>
	/// Set only after both subscriptions, so OnDestroy removes listeners only when Start actually
	/// added them.
	/// </summary>
	protected bool addedListener;
	protected TweenScale btTween;
	protected TweenAlpha bgTween;
	protected void Start()
	{
		TakeShootPoint(takeShootPoint);
		inGameHand = InGameUI.Instance.inGameHand.gameObject;
		uiHand = GameObject.Find("uiHand");
		panelObj = GameObject.Find("Talking");
		upPanel = GameObject.Find("TalkPanel");
		talkingLabel = panelObj.transform.Find("Label").GetComponent<UILabel>();
		dotObj = panelObj.transform.Find("Dot").gameObject;
		btnObj = panelObj.transform.Find("ContinueBtn").gameObject;
		firstT = GameObject.Find("firstPlace").transform;
		secondT = GameObject.Find("secondPlace").transform;
		middleT = GameObject.Find("middlePlace").transform;
		btTween = btnObj.GetComponent<TweenScale>();
		bgTween = upPanel.GetComponent<TweenAlpha>();
		dotObj.SetActive(false);
		inGameHand.SetActive(false);
		Messenger.AddListener("TutorialStart",StepCheck);
		Messenger.AddListener("OnTalkingPanelButton",OnTalkingPanelButton);
		addedListener = true;
		DisLabel();
		
	}
	
	void OnDestroy()
	{
		if(addedListener)
		{
			Messenger.RemoveListener("TutorialStart",StepCheck);
			Messenger.RemoveListener("OnTalkingPanelButton",OnTalkingPanelButton);
		}
	}
	
	protected void OnTalkingPanelButton()
	{
		StepAdd();
	}
	
	/// <summary>
	/// With showDot, the continue button appears showTime seconds later through ButtonOn; otherwise
	/// it is hidden at once.
	/// </summary>
	protected void ShowLabel(string text,Transform trans,bool showDot = false,float showTime=0)
	{
		panelObj.SetActive(true);
		panelObj.transform.position = trans.transform.position;
		talkingLabel.text = text;		
		if(showDot)
		{
			Invoke("ButtonOn",showTime);
		}
		else
		{
			btnObj.SetActive(false);
		}
		AlphaOn();
	}
	
	protected void YOffset(Transform trans,float _offset)
	{
		panelObj.transform.position = trans.transform.position;
		panelObj.transform.localPosition += Vector3.up * _offset;
	}
	
	void ButtonOn()
	{
		btnObj.SetActive(true);
		btTween.Play();
	}
	
	protected void AlphaOn()
	{
		bgTween.Play();
	}
	
	/// <summary>
	/// Both tweens are reset and played backwards, and the panel is hidden 0.2 s later.
	/// </summary>
	protected void DisLabel()
	{
		bgTween.ResetToBeginning();
		btTween.ResetToBeginning();
		bgTween.PlayReverse();
		btTween.PlayReverse();
		// Cancelling first means a repeated call restarts the 0.2 s delay instead of leaving an
		// earlier hide queued.
		CancelInvoke("DisPanel");
		Invoke("DisPanel",0.2f);
	}
	
	void DisPanel()
	{
		panelObj.SetActive(false);
	}
	
	/// <summary>
	/// true turns off ShootPoint's finger detectors and turns on this object's; false reverses
	/// both.
	/// </summary>
	protected void TakeShootPoint(bool isTake)
	{
		GameObject sObj = GameObject.Find("ShootPoint");
		sObj.GetComponent<FingerUpDetector>().enabled = !isTake;
		sObj.GetComponent<FingerDownDetector>().enabled = !isTake;
		gameObject.GetComponent<FingerUpDetector>().enabled = isTake;
		gameObject.GetComponent<FingerDownDetector>().enabled = isTake;
	}
	
	protected void CheckPos(FingerEvent e,int ballIndex=0)
	{
		// Gives the touch offset from screen centre, scaled to world units. With Screen.height
		// 1280 and CameraHeight 640 the ratio is 1, so a tap at (500,700) on a 720-wide screen
		// becomes (140,60).
		Vector3 screenPos = (Vector3)(e.Position - new Vector2(Screen.width/2f, Screen.height/2f));
		Vector3 targetPos = LevelMgr.Instance.GetPosByStep(MonsterListMgr.Instance.GetMyList()[ballIndex].GetStep() - 10,0);
		targetPos.z = 0;
		float ratio = BackgroundHeightAdaption.CameraHeight*2f / Screen.height;
		screenPos *= ratio;
		Vector3 screen2ShootPos  = screenPos - ShootPoint.Instance.transform.position;
		Vector3 shoot2TargetPos = targetPos - ShootPoint.Instance.transform.position;
		screen2ShootPos.Normalize();
		shoot2TargetPos.Normalize();
		// Only a direction within 10 degrees of the ball, measured from ShootPoint, increments
		// step and forwards the release to ShootPoint. Callers must compare step afterwards to run
		// StepCheck.
		if(Mathf.Abs(Vector3.Angle(screen2ShootPos,shoot2TargetPos)) < 10)
		{
			step ++;
			ShootPoint.Instance.CancelButtonPress();
			ShootPoint.Instance.OnFingerUp(e);
		}
		else
		{
			ShootPoint.Instance.CancelButtonPress();
		}
	}
	
	protected void DisLeadAndWait(float _time)
	{
		// While a StepAdd is pending, repeated calls do nothing, so one wait never advances step
		// twice.
		if(IsInvoking("StepAdd"))
			return;
		DisLabel();
		InGameUI.Instance.DisHand();
		foreach(Monster item in MonsterListMgr.Instance.GetMyList())
			item.Dark(false);
		Invoke("DisFrozen",0.5f);
		Invoke("StepAdd",_time);
	}
	
	void DisFrozen()
	{
		MonsterListMgr.Instance.DisFrozen();
	}
	
	void StepAdd()
	{
		step++;
		StepCheck();
	}
	
	void SpeedCheck()
	{
		// Polls every 0.2 s, starting after 0.1 s, and advances step once IsSpeedUp turns false.
		InvokeRepeating("SpeedCheckAndAdd",0.1f,0.2f);
	}
	
	void SpeedCheckAndAdd()
	{
		if(!MonsterListMgr.Instance.IsSpeedUp)
		{
			CancelInvoke("SpeedCheckAndAdd");
			StepAdd();
		}
	}
	
	protected virtual void StepCheck()
	{
		
	}
}
