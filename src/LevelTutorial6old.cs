/*
 * Runs a scripted tutorial as a step machine on the inherited step field. Start sets step 0, and a
 * short delay later ChangeList loads a fixed, reversed monster queue and sets the current and next
 * shot kinds. StepCheck does each step's setup: labels, masks, the hand pointer and frozen
 * monsters. Taps reach CheckAdd only from step 1 on, and CheckAdd calls StepCheck only when a tap
 * changed the step.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial6old : LevelTutorial
{
	/// <summary>
	/// Set when step 8 begins; CheckAdd compares against it so that a step 8 tap only advances
	/// after more than one second.
	/// </summary>
	private float waitTime ;

	/***
	步骤：
	提示大量怪物说明：1没有发射球，只能靠怪物消除连锁
	
	***/

	void Start()
	{
		base.Start();
        step = 0;

        // Same delayed setup as LevelTutorial4, but with kind 16 mixed into the queue.
        Invoke("ChangeList", 0.01f);
	}

    void ChangeList()
    {
        InGameUI.Instance.TutorialCD(true);
        List<int> tempList = new List<int>();
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(16);
		tempList.Add(16);

		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(16);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(16);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(1);
		tempList.Add(1);
        tempList.Add(1);
        tempList.Add(2);
        tempList.Add(2);
        tempList.Add(16);
        tempList.Add(16);
        tempList.Add(1);
        tempList.Add(1);
        tempList.Add(2);
        tempList.Add(2);
        tempList.Add(1);
        tempList.Add(1);
        // The trailing 0 becomes the first entry after the reverse below.
        tempList.Add(0);
        tempList.Reverse();
        MonsterListMgr.Instance.SetRemoveListForTutorial(tempList);

	    // ChangeList turns TutorialCD on here, and step 9 turns it back off.
	    ShootPoint.Instance.SetNowKind(2);
		ShootPoint.Instance.SetNextKind(1);
    }

    void OnFingerUp(FingerEvent e)
    {
		if(step>0)
		     CheckAdd(e);
    }

	void OnFingerDown(FingerEvent e)
	{
	}

    void CheckAdd(FingerEvent e)
    { 
	 int curStep=step;
	 switch(step)
	 {
            case 1:
               break;
			case 2:
			    // Same as LevelTutorial4 but targets monster index 7, which must exist at step 2.
			    CheckPos(e,7);
				break;
			
			case 3:
			    break;
            case 4:
			    break;
			case 5:
			    break;
            case 6:
			    break;
            // For example, if step 8 began at Time.time 10.0, a tap at 10.6 is ignored, while a
            // tap at 11.2 moves to step 9 and StepCheck ends the tutorial.
            case 8:
			    if(Time.time-waitTime>1)
				{
				 step++;
				}
  				break;
     }
     if(curStep!=step) StepCheck();
   }

   protected override void StepCheck()
   {
    switch(step)
	{
	      case 0:
		      // This only schedules SpeedCheck; no tap moves past step 0, because OnFingerUp
		      // ignores taps until step is at least 1.
		      Invoke("SpeedCheck",4.3f);
		      break;
	      case 1:
		      ShowLabel("小怪兽们又出来捣乱拉，把他们都赶跑吧！",firstT,true,0);
              MonsterListMgr.Instance.OnFrozenByTutorial();
		      break;
              
           case 2:
		      ShowLabel("我们无法直接发射小怪兽，只能让他们自己相撞消除！",firstT,false,0);
              InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[7].transform.position+new Vector3(0,80,-1));
              MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[7].transform.position);
		      break;
		 case 3:
              MaskCamera.DisMask();
		      DisLeadAndWait(1.5f);
		      break;
		  case 4:
		      ShowLabel("干得漂亮！消灭剩下的小怪物把!",firstT,true,0);
              // Mask stays up until step 9 removes it.
              MaskCamera.ShowMask();
              MonsterListMgr.Instance.OnFrozenByTutorial();
   		      // Steps 5 to 7 are skipped, and the recursive call records waitTime for step 8 at
   		      // once.
   		      step=8; 
		      StepCheck();
		      break;
          case 5:
		      break;
           case 6:
		      break;
            case 7:
		      break;
            case 8:
			  waitTime=Time.time;
		      break;
   
            case 9:
              // Undoes the tutorial state: it unfreezes monsters, clears the mask, lets the boss
              // fire, hides the label and releases the shoot point.
              MonsterListMgr.Instance.DisFrozen();
              MaskCamera.DisMask();
              BossMgr.Instance.SetCanFire(true);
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
