/*
 * Shows a row of ball sprites for a list of kinds, marks the current one with a ring and a 1.3x
 * scale, and steps through them one at a time. SetUp fills the slots and resets the index, SetRing
 * moves the ring to the current slot, and AddIndex hides the used ball and moves on. A bool
 * message separately toggles the hand object, which Awake hides at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallShower :  MonoBehaviour
{
 public UISprite[] balls;
 public UISprite ring;
 public GameObject hand;
 int index=0;
 /// <summary>
 /// Count of kinds from the last SetUp; it can exceed the slot count, and then the extra kinds are
 /// not shown.
 /// </summary>
 int numBalls;
 
 
 void Awake()
 {
       Debugger.Log("ShowBallHand<<Started");
 Messenger<bool>.AddListener("ShowBallHand", ShowHand);
 ShowHand(false);
 }
 
 void OnDestroy()
 {
 Debugger.Log("ShowBallHand<<Removed");
  Messenger<bool>.RemoveListener("ShowBallHand", ShowHand);
 }
 
 void ShowHand(bool _isShow)
 {
 hand.SetActive(_isShow);
 }
 
 public void SetUp(List<int> _kindList)
 {
  
   // Example: 3 kinds and 5 slots show slots 0-2 as "b"+kind and hide slots 3 and 4. Setting the
   // scale back to one undoes the enlargement from an earlier SetRing.
   for(int i=0;i<balls.GetLength(0);i++)
   {
               if(i<_kindList.Count)
		{
   balls[i].transform.localScale=Vector3.one;
                balls[i].gameObject.SetActive(true);
                balls[i].spriteName="b"+_kindList[i];
		}
		else
		{
		balls[i].gameObject.SetActive(false);
		}
   }
   index=0;
   numBalls=_kindList.Count;
   // SetRing always reads balls[index], so balls must hold at least one slot.
   SetRing();
 }
 
void SetRing()
{
ring.gameObject.SetActive(true);
ring.transform.position=balls[index].transform.position;
//表示拿到了这个种类位移
balls[index].transform.localScale=Vector3.one*1.3f;
}




  public void AddIndex()
  {
     // The ball is hidden before the bounds check, so the last ball also disappears.
     balls[index].gameObject.SetActive(false);
   // Hides the ring after the last ball; the index is never advanced past the last slot or numBalls-1.
   if(index>=balls.GetLength(0)-1||index>=numBalls-1)
	{
	 ring.gameObject.SetActive(false);
     return;
	}
   index++;
   SetRing();
  }
}
