/*
 * Tutorial for the paid skill on skillButton[0], with free uses. Awake sets two free uses, both
 * here and in LevelConfig, before Start runs. Step 0 stamps the time and advances after 3 s. Steps
 * 1 and 2 press the skill button in code, mask it and show prompts. Step 3 clears the mask and
 * shows the pay-skill hand. Step 4 jumps to 9, which unfreezes monsters and releases the button
 * and shooter.
 */
using UnityEngine;

public class LevelTutorial6 : LevelTutorial
{
	/// <summary>
	/// Static, so it can be read without an instance; Awake resets it to 2 each time the level
	/// loads, so uses from an earlier run do not carry over.
	/// </summary>
	public static int freeTimes=2;
    private float waitTime ;

	void Awake()
	{
	freeTimes=2;
    LevelConfig.FreeTimes=2;
	}
	void Start()
	{
		base.Start();
        step = 0;
	}

    void ChangeList()
    {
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
            case 0:
			    step++;
                break;
            case 1:
			    break;
			case 2:
			    break;
			
			case 3:
			    break;
            case 4:
			    step++;
			    break;
			case 5:
			    break;
            case 6:
			    break;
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
    Debugger.Log("???>"+step);

    switch(step)
	{
		 case 0:
            waitTime=Time.time;
			Invoke("StepAdd",3.0f);
		      break;
          case 1:
             TakeShootPoint(true);
		      ShowLabel("在情况危机的时刻，可以使用炎爆术[ffa303]拯救世界[-]",firstT,true,0);
              MonsterListMgr.Instance.OnFrozenByTutorial();
              // Presses the skill button in code; the mask is placed at the button's position,
              // converted from UI space by GetPosByUIPos.
              ShootPoint.Instance.OnButtonPressed();
              MaskCamera.ShowMaskAt(InGameUI.Instance.GetPosByUIPos(InGameUI.Instance.skillButton[0].transform.position));
		      break;
          case 2:
		      ShowLabel("本关将获得[ffa303]2次免费使用[-]炎爆术技能的机会，快去试试吧！!",firstT,true,0);
              break;
		  case 3:
              MaskCamera.DisMask();
              InGameUI.Instance.ShowPaySkillHand(true,1);
		      DisLeadAndWait(1f);
		      break;
           case 4:
              MonsterListMgr.Instance.OnFrozenByTutorial();
   		      // Jumps past 5-8 directly to 9, so this tutorial has no timed step 8.
   		      step=9; 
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
              MonsterListMgr.Instance.DisFrozen();
              BossMgr.Instance.SetCanFire(true);
		      DisLabel();
              // Releases the button press made in step 1 before the shooter is handed back.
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
