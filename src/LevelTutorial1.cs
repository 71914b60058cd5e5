/*
 * Scripts a guided shooting lesson. After the opening speed-up ends, the monsters are frozen and
 * the player must aim at ball 0 twice and then at ball 4, each time within CheckPos's 10-degree
 * window. After each accepted shot, DisLeadAndWait unfreezes the monsters and advances the step
 * 1.5 s later. Step 8 points a square mask at the first mission display. Its continue button leads
 * to step 9, which unfreezes play and returns finger input to ShootPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTutorial1 : LevelTutorial 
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
		{1,1,2,2,2,1,1,2,1,1,1,1,2,2,1,2,2,2,2,1,1,1,1,2,2,0};
		// The list is written in reverse order of use and flipped before it is handed over, so the
		// trailing 0 ends up first.
		tempList.Reverse();
		MonsterListMgr.Instance.SetRemoveListForTutorial(tempList);
		ShootPoint.Instance.SetNowKind(1);
		ShootPoint.Instance.SetNextKind(2);
	}
	
	void OnFingerUp(FingerEvent e)
	{
		// Finger releases are ignored during step 0, the timed wait before the lesson begins.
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
				break;
			case 2:
				CheckPos(e);
				break;
			case 3:
				break;
			case 4:
				// Index 0 must match the ball the hand and mask point at in step 4.
				CheckPos(e,0);
				break;
			case 5:
				break;
			case 6:
				CheckPos(e,4);
				break;
			case 8:
				break;
		}
		// CheckPos increments step itself, so a changed value means a shot was accepted and the
		// next step must be shown.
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
				// Step 1 has no content here and falls straight through to step 2.
				step ++;
				StepCheck();
				break;
			case 2:
				MonsterListMgr.Instance.OnFrozenByTutorial();
				ShowLabel("[ffa303]点击屏幕[-]发射小球到这里，试试效果吧！",firstT);
				YOffset(middleT,-400);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[0].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[0].transform.position);
				ShootPoint.Instance.SetNowKind(1);
				ShootPoint.Instance.SetNextKind(2);
				break;
			case 3:
				MaskCamera.DisMask();
				ShootPoint.Instance.SetNextKind(1);
				DisLeadAndWait(1.5f);
				break;
			case 4:
				ShowLabel("再试一次，消除更多同色小球！",firstT);
				YOffset(middleT,-400);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[0].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[0].transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 5:
				MaskCamera.DisMask();
				ShootPoint.Instance.SetNextKind(1);
				DisLeadAndWait(1.5f);
				break;
			case 6 :
				ShowLabel("观察小球的排列，在合适的位置发射小球,可以制造[ffa303]连消[-]哦~",secondT);
				YOffset(middleT,-250);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[4].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[4].transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 7:	
				MaskCamera.DisMask();
				DisLeadAndWait(1.5f);
				break;
			case 8:
				// showDot with no delay shows the continue button at once; pressing it is the only
				// way on to step 9.
				ShowLabel("消除全部小球，并完成[ffa303]关卡目标[-]（达到指定分数），即可过关，下面就看你的了！",middleT,true);
				YOffset(middleT,250f);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				MaskCamera.ShowSquarMastAt(InGameUI.Instance.GetPosByUIPos(InGameUI.Instance.missionShowers[0].transform.position) + new Vector3(20f,-10f,0f));
				break;
			case 9 :
				MonsterListMgr.Instance.DisFrozen();
				MaskCamera.DisMask();
				DisLabel();
				TakeShootPoint(false);
				InGameUI.Instance.TutorialCD(false);
				break;
		}
	}
}
