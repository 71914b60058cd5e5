/*
 * Scripts a tutorial level as a numbered step machine on LevelTutorial. StepCheck performs the
 * actions of the current step. The step moves on through StepAdd, through a finger release judged
 * by CheckAdd, or through delayed invokes. Start resets the step, and ChangeList runs shortly
 * after to load a fixed ball sequence and set the shooter's current and next kinds. Step 0 stops
 * the boss firing. Steps 1 to 4 show prompts and mask monster 6, then the boss. Step 9 undoes the
 * freezes, lets the boss be hurt and fire again, and hands control back.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTutorial4 : LevelTutorial
{
	private float waitTime ;

	void Start()
	{
		base.Start();
        step = 0;

        Invoke("ChangeList", 0.01f);
	}

    void ChangeList()
    {
        InGameUI.Instance.TutorialCD(true);
        List<int> tempList = new List<int>();
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(3);
		tempList.Add(3);

		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(1);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(3);
		tempList.Add(3);
		tempList.Add(2);
		tempList.Add(2);
		tempList.Add(1);
		tempList.Add(1);
        tempList.Add(2);
        tempList.Add(2);
        tempList.Add(3);
        tempList.Add(3);
        tempList.Add(2);
        tempList.Add(2);

        tempList.Add(1);
        tempList.Add(1);
        tempList.Add(2);
        tempList.Add(2);
        tempList.Add(3);
        tempList.Add(3);
        tempList.Add(0);
        // Reversed before handing over, so the 0 added last comes first and the first 1 added ends
        // up last.
        tempList.Reverse();
        MonsterListMgr.Instance.SetRemoveListForTutorial(tempList);

	    ShootPoint.Instance.SetNowKind(1);
		ShootPoint.Instance.SetNextKind(2);
    }

    void OnFingerUp(FingerEvent e)
    {
		// Taps are ignored in step 0; that step is left only through the timer it starts.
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
			    // Index 6 is the monster that step 2 points the hand and mask at; any change of
			    // step made here triggers StepCheck below.
			    CheckPos(e,6);
				break;
			
			case 3:
			    break;
            case 4:
			    break;
			case 5:
			    break;
            case 6:
			    break;
            case 8:
  				break;
     }
     // Comparing with the saved step runs StepCheck only when a case actually moved the step, and
     // only once per move.
     if(curStep!=step) StepCheck();
   }

   protected override void StepCheck()
   {
    switch(step)
	{
	      case 0:
		      BossMgr.Instance.SetCanFire(false);
		      // Nothing in this class leaves step 0 itself; the SpeedCheck invoked 4.6 s later
		      // takes over.
		      Invoke("SpeedCheck",4.6f);
		      break;
	      case 1:
		      ShowLabel("[ffa303]小怪物[-]来捣乱了，让我们一起消灭它吧!",secondT,true,0);
              YOffset(middleT,0);
              MonsterListMgr.Instance.OnFrozenByTutorial();
		      break;
           case 2:
		      ShowLabel("尝试[ffa303]引爆炸弹[-]球来攻击小怪物吧！",secondT,false,0);
              YOffset(middleT,-200);
              // The hand sits 80 units above monster 6 at z -1, and the mask is centred on the
              // same monster.
              InGameUI.Instance.ShowHandAt(MonsterListMgr.Instance.GetMyList()[6].transform.position+new Vector3(0,80,-1));
              MaskCamera.ShowMaskAt(MonsterListMgr.Instance.GetMyList()[6].transform.position);
		      break;
		 case 3:
              MaskCamera.DisMask();
		      DisLeadAndWait(1.5f);
		      break;
		  case 4:
		      ShowLabel("连续[ffa303]炸晕[-]小怪物就可以获得胜利了！",secondT,true,2f);
              YOffset(middleT,0);
              MaskCamera.ShowMaskAt(BossMgr.Instance.GetBossPosTutorial());
              BossMgr.Instance.CancelCanHurtByTutorial();
              MonsterListMgr.Instance.OnFrozenByTutorial();
   		      // Jumps straight to 8, skipping 5-7, and runs it at once, so waitTime is stamped
   		      // within this same call.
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
		      MaskCamera.DisMask();
              // Reverses steps 0 and 4: the boss can be hurt again, monsters unfreeze, and the
              // boss may fire.
              BossMgr.Instance.CanHurtByTutorial();
              MonsterListMgr.Instance.DisFrozen();
              BossMgr.Instance.SetCanFire(true);
		      DisLabel();
		      TakeShootPoint(false);
		      InGameUI.Instance.TutorialCD(false);
		      break;
       
	}
   }

   /// <summary>
   /// Advances one step and runs that step's actions right away.
   /// </summary>
   void StepAdd()
   {
    step++;
    StepCheck();
   }

}
