/*
 * On click, marks the player as platform-logged-in when a platform id exists, then broadcasts
 * StartGame.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
	void Start () {
		
	}
	
	void Update ()
    {
		
	}

    public void OnClick()
    {
        if (Player.Instance.PlatformId != null)
        {
            Player.Instance.IsPlatformLogin = true;
        }

        Messenger.Broadcast("StartGame");
    }
}
