/*
 * Counts the player's claimable task rewards for a badge that is hidden at zero. Update recomputes
 * on the first frame and when the task-count flag is set, and Refresh also stores the total on the
 * player.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardAmountScript : MonoBehaviour {
	
	public UILabel label;
	public UISprite background;
	private bool isInited;
	
	void Update () {
		if(!isInited || Player.Instance.updateTaskCount){
			Refresh();
			if(Player.Instance.taskCount == 0)
			{							
				Close();			
			}else{					
				Open();		
			}
			isInited = true;
			Player.Instance.updateTaskCount = false;
		}
	}
	
	public void Refresh()
	{
		int count = 0;
		int activeness = 0;//总数
		int activenessRewardCount = 0;
		foreach(KeyValuePair<int,PlayerTask> kvp in Player.Instance.playerTaskDict){
			PlayerTask ps = kvp.Value;			
			Task t = ResourcesMgr.Instance.GetTask(ps.TaskId);		
			// Each non-daily task counts once when its progress reaches the completion target and
			// it is not yet marked complete.
			if(t != null && !ps.IsComplete &&ps.Progress>=t.Completion &&t.Type != (int)TaskType.Everyday)
				count++;
			// Finished daily tasks not yet marked complete add their activeness to a pool.
			if(t != null && t.Type == (int)TaskType.Everyday && !ps.IsComplete && ps.Progress >= t.Completion)
			 	activeness+=t.Activeness;
		}
		foreach(KeyValuePair<int,PlayerTask> kvp in Player.Instance.playerTaskDict){
			PlayerTask ps = kvp.Value;
			Task t = ResourcesMgr.Instance.GetTask(ps.TaskId);
			// Daily tasks worth zero activeness count when the pool meets their completion value;
			// a pool of 60 against a value of 50 counts one.
			if(t != null && activeness>= t.Completion && t.Activeness == 0 && t.Type== (int)TaskType.Everyday &&!ps.IsComplete)
				activenessRewardCount++;
		}
		Player.Instance.taskCount = count +activenessRewardCount;
		if(count+activenessRewardCount ==0)
		{			
			Close();
			return;
		}
		Debug.Log(count + "  "+ activenessRewardCount);
		label.text = (count + activenessRewardCount) + string.Empty;		
	}
	
	public void Open()
	{		
		background.gameObject.SetActive(true);
		label.gameObject.SetActive(true);
	}
	
	public void Close()
	{	
		background.gameObject.SetActive(false);
		label.gameObject.SetActive(false);
	}
}
