/*
 * Shows a skill button in a short timed sequence. Three seconds in, the monsters are frozen, skill
 * button 1 is masked and finger input moves from ShootPoint to this object. Two panels are
 * advanced with the continue button, then the pay-skill hand appears. One second later step 4
 * jumps to 9, which restores play and lets the boss fire.
 */
using UnityEngine;

public class LevelTutorial21 : LevelTutorial 
{
	private float waitTime;
	
	void Awake()
	{
		// The level starts with 2 free uses, set in Awake.
		LevelConfig.FreeTimes = 2;
	}
	
	void Start () 
	{
		base.Start();
		step = 0;
	}
	
	void ChangeList()
	{
	}
	
	void OnFingerUp(FingerEvent e)
	{
		if(0 < step)
		{
			CheckAdd(e);
		}
	}
	
	void OnFingerDown(FingerEvent e)
	{
	}
	
	void CheckAdd(FingerEvent e)
	{
		int curStep = step;
		switch(step)
		{
			case 0:
				step ++;
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				step ++;
				break;
			case 5:
				break;
			case 6:
				break;
			case 8:
				// Step 8 releases advance only more than 1 s after waitTime.
				if(Time.time - waitTime > 1)
				{
					step ++;
				}
				break;
		}
		if(curStep != step)
		{
			StepCheck();
		}
	}
	
	protected override void StepCheck()
	{
		Debugger.Log("???>" + step);
		switch(step)
		{
			case 0:
				waitTime = Time.time;
				Invoke("StepAdd",3f);
				break;
			case 1:
				TakeShootPoint(true);
				ShowLabel("小球太多消不过来，可以使用[ffa303]随机技能[-]来增加技能数量哦！",firstT,true);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				ShootPoint.Instance.OnButtonPressed();
				MaskCamera.ShowMaskAt(InGameUI.Instance.GetPosByUIPos(InGameUI.Instance.skillButton[1].transform.position));
				break;
			case 2:
				ShowLabel("本关将获得[ffa303]2次免费使用[-]随机技能的机会，快去试试吧！",firstT,true);
				break;
			case 3:
				MaskCamera.DisMask();
				InGameUI.Instance.ShowPaySkillHand(true,0);
				DisLeadAndWait(1);
				break;
			case 4:
				MonsterListMgr.Instance.OnFrozenByTutorial();
				// Goes straight to step 9.
				step = 9;
				StepCheck();
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				break;
			case 8:
				waitTime = Time.time;
				break;
			case 9 :
				MonsterListMgr.Instance.DisFrozen();
				BossMgr.Instance.SetCanFire(true);
				DisLabel();
				ShootPoint.Instance.CancelButtonPress();
				TakeShootPoint(false);
				break;
		}
	}
	
	void StepAdd()
	{
		step++;
		StepCheck();
	}
}
