using UnityEngine;

/// <summary>
/// Shows and hides the main module together with its frame, and forwards add-friend requests to the
/// add-friend panel. At start, the sport-friend mode button is refreshed with true and the
/// player-friend button with false.
/// </summary>
public class MainModuleScript : BaseModuleScript {

	public GameObject mainModuleFrame;
	public UIPanel mainFramePanel;
	public FriendModeButtonScript sportFriendModeButton;
	public FriendModeButtonScript playerFriendModeButton;
	public AddFriendScript addFriendScript;
	public FriendMode friendMode = FriendMode.SportFriend;
	// Use this for initialization
	void Start () {
		sportFriendModeButton.Refresh(true);
		playerFriendModeButton.Refresh(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void Open()
	{
		gameObject.SetActive(true);
		mainModuleFrame.SetActive(true);
		Refresh();
	}
	
	public override void Close()
	{
		gameObject.SetActive(false);
		mainModuleFrame.SetActive(false);
	}
	
	public void Refresh()
	{
		
	}
		
	public void OpenAddFriend()
	{
		addFriendScript.Open();
	}
}
