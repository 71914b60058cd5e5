/*
 * Tutorial for using an item skill. Start makes sure a "7Tutorial" key exists in PlayerPrefs,
 * grants one of item 25 to the player's items and game items, and refreshes the UI text. Step 0
 * waits 5 s. Step 1 masks skillButton[1] and shows the hand, and the next tap moves to 2 and
 * starts polling CheckBonus. Polling advances once more than two bonuses exist. Step 4 shows a
 * closing prompt and jumps to 8, from which a 3 s StepAdd or a late tap reaches 9.
 */
using UnityEngine;

public class LevelTutorial7 : LevelTutorial
{
    private float waitTime ;

    void Start()
    {
        // HasKey guards the write, so an existing value is left as it is.
        if(!PlayerPrefs.HasKey("7Tutorial")) 
		{
		 PlayerPrefs.SetString("7Tutorial",string.Empty);
		}
        base.Start();
        step = 0;

        // Each Start grants one more of item 25 to both stores.
        Player.Instance.AddItem(25, 1);
        Player.Instance.AddPlayerGameItem(25,1);
        InGameUI.Instance.RefreshText();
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

    void CheckBonus()
    {
       Debugger.Log("SkillBonusMgr.Instance.GetNumBonus()>>"+SkillBonusMgr.Instance.GetNumBonus());
       // The test is strictly greater than two, so polling stops at the first check that sees
       // three or more bonuses. CancelInvoke comes before StepAdd so the check does not run again.
       if(SkillBonusMgr.Instance.GetNumBonus()>2)
       {
            CancelInvoke("CheckBonus");
            StepAdd();
       }
     }
    void CheckAdd(FingerEvent e)
    {      int curStep=step;
         switch(step)
     {
            case 1:
               step++;
               // The first check runs after 0.32 s, then every 0.1 s until CheckBonus cancels
               // itself.
               InvokeRepeating("CheckBonus",0.32f,0.1f);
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
                // A tap more than one second into step 8 reaches 9 before the StepAdd invoked at
                // step 8.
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
              Invoke("StepAdd",5.0f);
              break;
          case 1:
              ShowLabel("我们来尝试使用技能吧！（本次免费）",firstT,false,0);
              MonsterListMgr.Instance.OnFrozenByTutorial();
              MaskCamera.ShowMaskAt(InGameUI.Instance.GetPosByUIPos(InGameUI.Instance.skillButton[1].transform.position));
              InGameUI.Instance.ShowPaySkillHand(true,0);
              break;
          case 2:
              break;
          case 3:
              MaskCamera.DisMask();
              InGameUI.Instance.ShowPaySkillHand(false,0);
              DisLeadAndWait(1f);
              break;
           case 4:
              ShowLabel("合理的使用道具，任何困难都不怕了!",firstT,false,0);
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
              break;
       
    }
   }

   void StepAdd()
   {
    step++;
    StepCheck();
   }

}
