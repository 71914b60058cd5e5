using UnityEngine;


public class LevelChooseScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void BackMenuScene ()
	{
		// Both methods load scenes by name, so the names must match scenes in the build settings.
		Application.LoadLevel ("MainScene");
	}

	public void BackChapterChooseScene ()
	{
		Application.LoadLevel ("ChapterChooseScene");
	}
}
