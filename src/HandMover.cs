/*
 * Animates a tapping hand in an endless loop. HandUp shows the raised sprite and rotates to z -10
 * over 0.7 s, HandDown shows the pressed sprite and rotates to 15 over 0.2 s, and Pause plays the
 * optional particle and calls HandUp again 0.8 s later. isUI chooses between a UISprite on this
 * object and a tk2dSprite on a child named "hand".
 */
using UnityEngine;

public class HandMover : MonoBehaviour
{
	 float deltaY;
     Vector3 oriPos;
     public bool isUI=false;
     UISprite mySpr;
     tk2dSprite my2dSpr;
     public ParticleSystem myPar;
	 
	
	// Use this for initialization
	void Start ()
	{
	  if(isUI) 
	  {
	     mySpr=this.gameObject.GetComponent<UISprite>();
	   HandUp();
	  }
	  else
	  {
	    my2dSpr=this.transform.Find("hand").GetComponent<tk2dSprite>();
	    HandUp();
	  }
	    
	}
	


 public void SetPos(Vector3 pos)
 {
   oriPos=pos+new Vector3(120,-110,0);
   this.transform.position=pos+new Vector3(100,-127,0);
 }
  
	void HandUp()
	{
	   if(isUI){
	    mySpr.spriteName="ShouZhi0";
	    
	   }
	   else
	   {
	     my2dSpr.SetSprite("ShouZhi0");
	   }
	   
	   // iTween calls the oncomplete method by name on this gameObject, so HandDown must stay on a
	   // component of it.
	   iTween.RotateTo(this.gameObject,iTween.Hash("z",-10,"time",0.7f,"oncomplete","HandDown"));
	}
	
	void HandDown()
	{
	   if(isUI){
	    mySpr.spriteName="ShouZhi1";
	  
	   }
	   else
	   {
	     my2dSpr.SetSprite("ShouZhi1");
	   }
	   
	   iTween.RotateTo(this.gameObject,iTween.Hash("z",15,"time",0.2f,"oncomplete","Pause"));
	
	} 
	
	 void Pause()
	{
       if(myPar!=null)
		myPar.Play();
	   
	   // Closes the cycle: one tap takes 0.7 + 0.2 + 0.8 = 1.7 seconds. Back also ends in HandUp.
	   Invoke("HandUp",0.8f);
	}
	
	void Back()
	{
	   if(isUI){
	    mySpr.spriteName="ShouZhi0";
	  
	   }
	   else
	   {
	     my2dSpr.SetSprite("ShouZhi0");
	   }
	   
	   iTween.RotateTo(this.gameObject,iTween.Hash("z",0,"time",0.7f,"oncomplete","HandUp"));
	   
	}
}
