using UnityEngine;

public class ChapterChoose : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Scene names must match scenes included in the build.
	/// </summary>
	public void Chapter1OnClick() {
		Application.LoadLevel("LevelChooseScene");
	}

	public void BackButton() {
		Application.LoadLevel("MainScene");
	}
}
