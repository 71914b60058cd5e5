/*
 * Resets time scale, stops sounds and clears cached textures, then frees LevelMgr resources at 0.5
 * s and starts loading LevelToLoad at 1.8 s.
 */
using UnityEngine;
using DG.Tweening;

public class Loading : MonoBehaviour {
	private float startTime;
	public UISlider progressBar;
	private AsyncOperation async;

	void Start () {	
		Time.timeScale = 1;
		startTime = Time.time;
		SoundMgr.Instance.StopAllSound();
		LoadImgs.dicTexture.Clear();
		// Invoke looks up methods by name string, so renaming ClearResource or LoadLevel breaks
		// these calls.
		Invoke("ClearResource",0.5f);
		Invoke("LoadLevel",1.8f);
	}
	void Update () {
	}
	void LoadLevel ()
	{
		async = Application.LoadLevelAsync (LevelMgr.Instance.LevelToLoad);
	}
	void ClearResource ()
	{
		LevelMgr.Instance.DestroyResource ();
	}
}
