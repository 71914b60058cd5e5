/*
 * Teaches combos and the character skill, but only when the current cannon level's skill
 * dictionary contains key 14; otherwise Start returns before base.Start, so nothing is subscribed
 * or shown. Step 0 adds 100 skill progress. The player then aims at ball 9 and reads two panels.
 * Next the player must leave ShootPoint holding a kind that UtilAlgorithm.IsNormalBird rejects,
 * and then aims at ball 4. Step 8 passes straight to step 9, which unfreezes play and returns
 * input to ShootPoint.
 */
using UnityEngine;
using System.Collections.Generic;
public class LevelTutorial3 : LevelTutorial 
{
	private float waitTime;
	// Use this for initialization
	void Start () 
	{
		if(!Player.Instance.GetCurCannonLevelInfo().GetSkillValueDic().ContainsKey(14))
			return;
		base.Start();
		step = 0;
		Invoke("ChangeList",0.01f);
	}
	
	void ChangeList()
	{
		InGameUI.Instance.TutorialCD(true);
		List<int> tempList = new List<int>()
		{1,1,3,3,1,1,2,2,3,3,3,3,2,2,1,1,3,3,1,1,2,1,3,2,1,3,2,3,0};
		// Reversed before it is handed over, so the trailing 0 comes first.
		tempList.Reverse();
		MonsterListMgr.Instance.SetRemoveListForTutorial(tempList);
		ShootPoint.Instance.SetNowKind(3);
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
				break;
			case 2:
				// Index 9 must match the ball the hand and mask point at in step 2.
				CheckPos(e,9);
				break;
			case 3:
				break;
			case 4:
				if(Time.time - waitTime > 2.5f)
				{
				}
				break;
			case 5:
				// Advances once ShootPoint's current kind is no longer a normal one, cancelling
				// the pending press first.
				if(!UtilAlgorithm.IsNormalBird(ShootPoint.Instance.GetNowKind()))
				{
					ShootPoint.Instance.CancelButtonPress();
					step ++;
				}
				break;
			case 6:
				CheckPos(e,4);
				break;
			case 8:
				if(Time.time - waitTime > 1)
				{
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
		switch(step)
		{
			case 0:
				// SpeedCheck starts 5.3 s in and then waits for the speed-up to finish before step
				// 1.
				Invoke("SpeedCheck",5.3f);
				ShootPoint.Instance.AddSkillProg(100);
				break;
			case 1:
				MaskCamera.ShowMask();
				ShowLabel("发射一个小球造成[ffa303]多次消除[-]，就是传说中的[ffa303]连消[-]！[ffa303]连消[-]可以获得[ffa303]大量分数[-]哦~",firstT,true);
				YOffset(middleT,250);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 2:
				ShowLabel("现在，我们来试一试！",firstT,false);
				YOffset(middleT,250);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[9].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[9].transform.position);
				break;
			case 3:
				MaskCamera.DisMask();
				ShootPoint.Instance.SetNextKind(2);
				// The next panel appears 4 s after the accepted shot.
				DisLeadAndWait(4);
				break;
			case 4:
				// The continue button appears 0.3 s after the panel.
				ShowLabel("漂亮！制造[ffa303]连消[-]可以获得[ffa303]宝石[-]，[ffa303]增加能量[-]哦~",firstT,true,0.3f);
				YOffset(middleT,-200);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				waitTime = Time.time;
				break;
			case 5:
				ShowLabel("能量满了即可使用[ffa303]角色技能[-]，不同的角色技能也不同，赶快试一试把！",firstT,false);
				YOffset(middleT,-200);
				// The skill shower's own hand is shown here and hidden again at step 6.
				InGameUI.Instance.skillShower.hand.SetActive(true);
				MaskCamera.ShowMaskAt(InGameUI.Instance.GetPosByUIPos(InGameUI.Instance.skillShower.transform.position));
				break;
			case 6:
				ShowLabel("喵喵拥有控制闪电的能力，利用[ffa303]闪电技能[-]消除杂乱的小球吧！",secondT,false);
				YOffset(middleT,-200);
				InGameUI.Instance.skillShower.hand.SetActive(false);
				InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[4].transform.position + new Vector3(0,80,-1));
				MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[4].transform.position);
				MonsterListMgr.Instance.OnFrozenByTutorial();
				break;
			case 7:
				MaskCamera.DisMask();
				DisLeadAndWait(1.5f);
				break;
			case 8:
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
