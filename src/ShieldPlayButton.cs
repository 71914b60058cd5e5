using UnityEngine;

/// <summary>
/// Shows or hides its own GameObject; the Start and Update hooks are empty.
/// </summary>
public class ShieldPlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenButton()
	{
		gameObject.SetActive (true);
	}

	public void CloseButton()
    {
		gameObject.SetActive (false);
	}
}
