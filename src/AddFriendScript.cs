/*
 * Shows a panel with the player's own id and sends a friend request for the id typed in. Send
 * fills the shared processor with the load view, the dialog, a background send and a success
 * message, then starts it. Update calls processor.Process every frame.
 */
using UnityEngine;

/// <summary>
/// 添加好友界面/各界面中的添加好友
/// </summary>

public class AddFriendScript : MonoBehaviour 
{
	public UIInput input;
	public UILabel gameIdLabel;
	public Dialog dialog;
	public Load load;
	NetThreadProcessor processor = new NetThreadProcessor();

	void Start () 
	{
	}
	
	void Update () 
	{
		processor.Process();
	}

	public void Open()
	{
		this.gameObject.SetActive(true);
		gameIdLabel.text = Player.Instance.PlayerId;
		input.label.text = string.Empty;	
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	public void Send()
	{
		string addId = input.label.text;
		// Empty or whitespace-only input stops here with a prompt, and no thread is started.
		if(addId == null || string.Empty.Equals(addId.Trim()))
		{
			dialog.OpenSingle("请输入对方id。", null);
			return;
		}

		processor.load = load;
		processor.dialog = dialog;
		processor.succProcess = delegate(){
			dialog.OpenSingle("好友请求发送成功", null);
		};
		processor.threadProcess = delegate(){
			
			PlayerDAO playerDao = Player.Instance.GetPlayerDao();
			playerDao.SendAddFriend(Player.Instance, addId);

		};
		processor.OpenLoadAndStartThread();
	}

}
