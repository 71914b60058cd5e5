using UnityEngine;

public class LiveInfos : MonoBehaviour {
	
	public UILabel liveLabel;
	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	// Update is called once per frame
	void Update () {
		// Clearing the flag after Refresh means one redraw per request.
		if(Player.Instance.needRefreshLive){
			Refresh();
			Player.Instance.needRefreshLive = false;
		}
	}
	
	public void Refresh()
	{
		liveLabel.text = Player.Instance.Live.ToString();
	}
	
	void OnEnable()
	{
		// Catches changes made while the object was disabled, since Update did not run then.
		Refresh();
	}
}
