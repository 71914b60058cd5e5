/*
 * Drives the briefing panel shown before a stage starts. Start caches the two cameras and the main
 * UI panel by scene name, and loads the current chapter's map thumbnail atlas. OpenPreparedPanel
 * brings this panel into view and parks the main UI at orgPosition. It also swaps the camera
 * depths, raises the background widget, fills up to three victory-condition rows and disables
 * finger gestures. Close undoes each of these steps, and Play spends one health and loads the
 * chosen stage. Start must run before OpenPreparedPanel or Close, because both use the cached
 * cameras and panel.
 */
using UnityEngine;

public class FighterPreparedPanel : MonoBehaviour
{

	public UILabel levelLabel;
	public UISprite map;
	private int level;
	public GameObject background;
	/// <summary>
	/// Off-screen parking spot: this panel sits here when it is closed, and the main UI panel sits
	/// here while this panel is open.
	/// </summary>
	Vector3 orgPosition = new Vector3 (0, 1000, 0);

	/// <summary>
	/// Background widget depth saved by OpenPreparedPanel so that Close can restore it.
	/// </summary>
	private int depth;
	private Camera foregroundCamera;
	private Camera backgroundCamera;
	private GameObject uiPanel;

	public FingerGestures gestures;
	public ShieldButton shieldButton;
	// Condition GameObject
	public GameObject task1;
	public GameObject task2;
	public GameObject task3;
	private UIAtlas atlas;
	void Start ()
	{
		foregroundCamera = GameObject.Find ("ForegroundCamera").GetComponent<Camera>();
		backgroundCamera = GameObject.Find ("BackgroundCamera").GetComponent<Camera>();
		uiPanel = GameObject.Find ("UIPanel");
		Debugger.Log("MapThumbnail/Chapter"+Player.Instance.CurChapter+"Thumbnail-Atlas");
		// The atlas path is built from the current chapter number, and OpenPreparedPanel later
		// picks a sprite from this atlas by name.
		map.atlas=Resources.Load ("MapThumbnail/Chapter"+Player.Instance.CurChapter+"Thumbnail-Atlas",typeof(UIAtlas)) as UIAtlas;

		UIWidget widget = GameObject.Find("TaskBottom").GetComponent<UIWidget>();
		// Stretches the task strip to the full screen width in pixels.
		widget.width = Screen.width;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// stageId serves as the thumbnail sprite suffix and as the level that Play loads later. For
	/// example, chapter 2 stage 5 uses sprite "chapter2-5".
	/// </summary>
	public void OpenPreparedPanel (int stageId)
	{
		int chapter = Player.Instance.CurChapter;
		Stage chapterStage = ResourcesMgr.Instance.GetStage (chapter, stageId);
		map.spriteName = "chapter"+chapter+"-"+stageId;
		// The depths are swapped so the background camera renders last, on top; Close swaps them
		// back.
		foregroundCamera.depth = 0f;
		backgroundCamera.depth = 1f;
		transform.localPosition = Vector3.zero;
		uiPanel.transform.localPosition = orgPosition;
		level = stageId;
		levelLabel.text = "Level  " + stageId;
		// The original depth must be saved before it is overwritten with 50, or Close would
		// restore 50.
		depth = background.GetComponent<UIWidget> ().depth;
		background.GetComponent<UIWidget> ().depth = 50;
		ShowConditionVictory (chapterStage);
		FingerGesturesDisable ();
		shieldButton.OpenShieldButton ();
	}

	private void ShowConditionVictory (Stage stage)
	{
		System.Collections.Generic.List<VictoryCondition> conditionList = stage.GetVictoryConditionList ();
		int conditionNum = conditionList.Count;
		// Only counts of 1, 2 or 3 are handled. Any other count, zero included, leaves the task
		// rows as they were after the previous opening.
		switch (conditionNum) {
		case 1:
			task1.SetActive (true);
			task1.GetComponentInChildren<UILabel> ().text = conditionList [0].Description;
			task2.SetActive (false);
			task3.SetActive (false);
			break;
		case 2:
			task1.SetActive (true);
			task1.GetComponentInChildren<UILabel> ().text = conditionList [0].Description;
			task2.SetActive (true);
			task2.GetComponentInChildren<UILabel> ().text = conditionList [1].Description;
			task3.SetActive (false);
			break;
		case 3:
			task1.SetActive (true);
			task1.GetComponentInChildren<UILabel> ().text = conditionList [0].Description;
			task2.SetActive (true);
			task2.GetComponentInChildren<UILabel> ().text = conditionList [1].Description;
			task3.SetActive (true);
			task3.GetComponentInChildren<UILabel> ().text = conditionList [2].Description;
			break;
		}
	}

	private void FingerGesturesEnable ()
	{
		if (gestures != null) {
			gestures.enabled = true;
		}
	}

	private void FingerGesturesDisable ()
	{
		if (gestures != null) {
			gestures.enabled = false;
		}
	}

	/// <summary>
	/// Adds -1 health before loading. The level name is the stage number as a string, so stage 5
	/// loads "5".
	/// </summary>
	public void Play ()
	{
		Player player = Player.Instance;
		player.AddHealth (-1);
		LevelMgr.Instance.LoadLevelByLoading (string.Empty + level);
	}

	/// <summary>
	/// Reverses each step of OpenPreparedPanel. If it is called without a prior open, it restores
	/// the last saved depth, which starts at 0.
	/// </summary>
	public void Close ()
	{
		transform.localPosition = orgPosition;
		uiPanel.transform.localPosition = Vector3.zero;
		background.GetComponent<UIWidget> ().depth = depth;
		foregroundCamera.depth = 1f;
		backgroundCamera.depth = 0f;
		FingerGesturesEnable ();
		shieldButton.CloseShieldButton ();
	}
}
