/*
 * Tutorial for skill pickups on the LevelTutorial step machine. Step 0 spawns an ERASE bonus at
 * (300,-100,0). In step 2, a tap counts only if it is aimed at that bonus; it then fires the shot
 * and moves to step 3. Step 4 shows a closing prompt and jumps to 8. From there, a 3 s StepAdd or
 * a late tap reaches step 9, which unfreezes monsters and gives control back.
 */
using UnityEngine;

public class LevelTutorial5 : LevelTutorial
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
    }

    void OnFingerUp(FingerEvent e)
    {
		if(step>0)
		     CheckAdd(e);
    }

	void OnFingerDown(FingerEvent e)
	{
	}

    void CheckGetSkill(FingerEvent e)
    {
        Vector3 bonusPos;

        // Converts the tap from screen pixels to world units around the screen centre. Example:
        // screen height 960 and CameraHeight 480 give a ratio of 1, so a tap 100 px right of
        // centre becomes x = 100.
        Vector3 offset=(Vector3)(e.Position-new Vector2(Screen.width/2f,Screen.height/2f));

        bonusPos=new Vector3(300,-100,0);
			
	    bonusPos.z=0;

        float ratio=BackgroundHeightAdaption.CameraHeight*2/Screen.height;

        offset*=ratio;

        // Both directions start at the shooter, so only aim is compared, not distance.
        Vector3 tapDir=offset-ShootPoint.Instance.transform.position;
	    Vector3 bonusDir=bonusPos-ShootPoint.Instance.transform.position;
			  
	    tapDir.Normalize();
		bonusDir.Normalize();

		// A tap counts when its direction lies within 5 degrees of the bonus direction. Otherwise
		// the pressed shot is cancelled and the step stays at 2.
		if(Mathf.Abs(Vector3.Angle(tapDir,bonusDir))<5)
		{
          // The step changes here, so CheckAdd sees the change and runs step 3.
          step++;
          ShootPoint.Instance.OnFingerUp(e);
          MonsterListMgr.Instance.WaveRest(2,0);
		}
		else
		{
		 ShootPoint.Instance.CancelButtonPress();
		}

    }

    void CheckAdd(FingerEvent e)
    { 
	 int curStep=step;
	 switch(step)
	 {
            case 1:
                break;
			case 2:
			    CheckGetSkill(e);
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
			    // A tap more than one second into step 8 moves to 9 ahead of the StepAdd scheduled
			    // when step 8 began.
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
		      SkillBonusMgr.Instance.CreateBonusAt(new Vector3(300,-100,0),Skill.ERASE,true);
		      Invoke("SpeedCheck",4.3f);
		      break;
	      case 1:
		      ShowLabel("消除小球或使用道具可以在地图上生成技能。",firstT,true,0);
              MonsterListMgr.Instance.OnFrozenByTutorial();
		      break;
           case 2:
		      ShowLabel("用小球撞击试试吧!",firstT,false,0);
              // The hand is drawn 100 units above the bonus at (300,-100,0), where the mask opens.
              InGameUI.Instance.ShowHandAt(new Vector3(300,0,-6));
              MaskCamera.ShowMaskAt(new Vector3(300,-100,0));
		      break;
		  case 3:
              MaskCamera.DisMask();
		      DisLeadAndWait(1.5f);
		      break;
		  case 4:
		      ShowLabel("请好好利用这些技能吧！",firstT,true,1f);
              MonsterListMgr.Instance.OnFrozenByTutorial();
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
			  Invoke("StepAdd",3.0f);
		      break;
            case 9:
              MonsterListMgr.Instance.DisFrozen();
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
