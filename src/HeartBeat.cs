using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class HeartBeat : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives scene loads; any later HeartBeat destroys itself in Start.
	/// </summary>
	private static bool isStarted = false;
	// Use this for initialization
	void Start ()
	{
		if (!isStarted){
			DontDestroyOnLoad(gameObject);
			isStarted = true;
			SendHeartBeat();
		} else {
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator Schedule()
	{
		yield return new WaitForSeconds(30);
		SendHeartBeat();
	}
	
	void SendHeartBeat()
	{
		CommandExecutor.Execute(CommandConstants.HEARTBEAT, new Map<string, object>(), (int cmdOrder) =>
		{
			// Rescheduling runs before any parsing, so the thirty-second loop survives a malformed
			// reply. The failure and error callbacks reschedule too.
			StartCoroutine(Schedule());
			Dictionary<string,object> data = CommandExecutor.GetExecuteSuccData(CommandConstants.HEARTBEAT, cmdOrder);
			// Update Cached Info
			Player.Instance.IsFreeLottery = Boolean.Parse(data["is_freelottery"]+"");
			// Reset on every reply; stays -1 unless has_task is true.
			DynamicButtonMgr.Instance.TaskId = -1;
			// Update UI Info
			try
			{
				// Check if should have task btn.
                if (data.ContainsKey("has_task")) {

					bool has_task = bool.Parse(data["has_task"]+"");
					if (has_task)
					{
						Messenger.Broadcast("ShowTaskButton");
						DynamicButtonMgr.Instance.TaskId = int.Parse(data["task_id"].ToString());
						DynamicButtonMgr.Instance.TaskStatus = int.Parse(data["task_status"].ToString());
					}
					else
					{
						Messenger.Broadcast("HideTaskButton");
					}
                }

				// Check if should popup daily reward dlg.
				if (data.ContainsKey("has_dailyTask"))
				{
					bool has_dailyTask = bool.Parse(data["has_dailyTask"]+"");
					if (has_dailyTask)
					{
						Messenger.Broadcast("ShowDailyLoginRedPoint");
					}
					else
					{
						Messenger.Broadcast("CloseDailyLoginRedPoint");
					}
				}
				
				// Skipped if any parse above in this block throws.
				Messenger<int>.Broadcast("OnHeartBeatSuccess",int.Parse(data["mail_amount"].ToString()));
			}
			catch
			{
			}
		}, (int cmdOrder) =>
		{
			StartCoroutine(Schedule());
		}, (int cmdOrder) =>
		{
			StartCoroutine(Schedule());
		});
	}
}
