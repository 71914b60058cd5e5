/*
 * Modal for the beginner tutorial. Open shows it over a hidden top container and records in
 * PlayerPrefs that it was opened. StartTutorial loads level "-2" and stops the music. Close
 * restores the layout and, when asked, marks the guide done through the player DAO.
 */
using UnityEngine;

public class TutorialModuleScript : BaseModuleScript {
	private Vector3 initPosition;
	
	public GameObject topObj;
	
	public static bool Opened = false;
	
	// Use this for initialization
	void Start () {
		initPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//引导开始
	public void StartTutorial(){
		LevelMgr.Instance.LevelToLoad = "-2";
		LevelMgr.Instance.LoadLevelByLoading("-2");
		//关掉音乐
        SoundMgr.Instance.StopSound("m4");
	}
	
	public override void Open(){
		Opened = true;
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		//关闭ModuleContainer物体，否则，ModuleContainer的内容会显示在上层
		topObj.SetActive(false);
		PlayerPrefs.SetString("tutorialOpened", "1");
	}
	
	//关闭模态框，并设置新手教程已玩过
	public override void Close(){
		Close(true);
	}
	
	//关闭模态框，doneNewerGuide代表设置新手教程已玩过
	public void Close(bool doneNewerGuide){
		Opened = true;
		transform.localPosition = initPosition;
		gameObject.SetActive(false);
		topObj.SetActive(true);
		// Close(false) only restores the layout, and the DAO is called only while GuideDone is
		// false.
		if(!Player.Instance.GuideDone && doneNewerGuide){
			Player.Instance.GetPlayerDao().DoneNewerGuide(Player.Instance);
		}
	}
}
