/*
 * Teaches switching the ball colour by tapping the cannon, then aiming. After the opening
 * speed-up, steps 1 and 4 wait for a release on an object named "cannon", switch the colour
 * through OnChangeMonster, and wait 1 s. Steps 2 and 6 wait for a shot aimed at ball 0 and ball 4.
 * Steps 5 and 8 pass straight on, and step 9 unfreezes play and returns finger input to
 * ShootPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTutorial2 : LevelTutorial 
{
	// Use this for initialization
	void Start () 
	{
		base.Start();
		step = 0;
		InGameUI.Instance.HideCannonSkill(true);
		Invoke("ChangeList",0.01f);
	}
	
	void ChangeList()
	{
		InGameUI.Instance.TutorialCD(true);
		List<int> tempList = new List<int>()
		{2,2,2,1,2,1,2,2,2,2,1,1,2,2,2,1,1,2,2,1,1,2,2,1,0};
		// Reversed before use so the trailing 0 comes first.
		tempList.Reverse();
		MonsterListMgr.Instance.SetRemoveListForTutorial(tempList);
		ShootPoint.Instance.SetNowKind(1);
		ShootPoint.Instance.SetNextKind(2);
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
			case 1:
				if(e.Selection != null && e.Selection.name == "cannon")
				{
					// Checked before OnChangeMonster, so a second cannon tap during the 1 s wait
					// does not switch the colour again.
					if(IsInvoking("StepAdd"))
						return;
					ShootPoint.Instance.OnChangeMonster();
					MaskCamera.DisMask();
					DisLeadAndWait(1);
					// Refreezes right after DisLeadAndWait; that method's DisFrozen call 0.5 s
					// later lifts this again before StepAdd shows the next step.
					MonsterListMgr.Instance.OnFrozenByTutorial();
				}
				break;
			case 2:
				CheckPos(e);
				break;
			case 3:
				break;
			case 4:
				if(e.Selection != null && e.Selection.name == "cannon")
				{
					if(IsInvoking("StepAdd"))
						return;
					
					ShootPoint.Instance.OnChangeMonster();
					MaskCamera.DisMask();
					DisLeadAndWait(1);
					MonsterListMgr.Instance.OnFrozenByTutorial();
				}
				break;
			case 5:
				break;
			case 6:
				CheckPos(e,4);
				break;
			case 8:
				break;
		}
		// Cannon taps advance step later through StepAdd, so only an immediate increment from
		// CheckPos reaches this check.
		if(curStep != step)
		{
			StepCheck();
		}
	}
	
	protected override void StepCheck()
	{
		switch(step)
		{
			case 0:
				Invoke("SpeedCheck",4f);
				break;
			case 1:
				ShowLabel("点击角色，可以[ffa303]切换[-]小球的[ffa303]颜色[-]哦~",secondT);
				InGameUI.Instance.ShowHandAt(ShootPoint.Instance.transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(ShootPoint.Instance.transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 2:
				ShowLabel("消除前面的黄色小球把！",secondT,false);
				YOffset(secondT,0);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[0].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[0].transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 3:
				MaskCamera.DisMask();
				ShootPoint.Instance.SetNextKind(2);
				DisLeadAndWait(1.5f);
				break;
			case 4:
				ShowLabel("再试一次，[ffa303]切换[-]小球的颜色！",secondT,false);
				InGameUI.Instance.ShowHandAt(ShootPoint.Instance.transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(ShootPoint.Instance.transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 5:
				// Step 5 shows nothing and moves directly on to the second aiming step.
				StepAdd();
				break;
			case 6 :
				ShowLabel("尝试在更[ffa303]合适[-]的位置发射小球把！",secondT,false);
				YOffset(secondT,0);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[4].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[4].transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 7:	
				MaskCamera.DisMask();
				DisLeadAndWait(1.5f);
				break;
			case 8:
				// Step 8 likewise passes straight on to the closing step.
				StepAdd();
				break;
			case 9 :
				MaskCamera.DisMask();
				MonsterListMgr.Instance.DisFrozen();
				DisLabel();
				TakeShootPoint(false);
				InGameUI.Instance.TutorialCD(false);
				break;
		}
	}
	
	void StepAdd()
	{
		step++;
		StepCheck();
	}
}
