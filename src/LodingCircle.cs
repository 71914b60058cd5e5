using UnityEngine;

public class LodingCircle : MonoBehaviour {
	private int count=1;
	public UISlider prog;
	private int index=0;
	private AsyncOperation async;
	// Use this for initialization
	void Start () {
		async = Application.LoadLevelAsync (LevelMgr.Instance.LevelToLoad);
	}
	
	// Update is called once per frame
	void Update () {
		// async is set in Start, which runs before the first Update, so it is never null here.
		// Progress runs from 0 to 1.
		prog.value=async.progress;
	}
}
