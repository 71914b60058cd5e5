/*
 * Keeps a duplicate-free list of registered walls and bounces monsters off them. CheckWallCollsion
 * finds the first wall in list order within 50 units of the monster and reflects flyDir about that
 * wall's up vector.
 */
using UnityEngine;
using System.Collections.Generic;

public class WallMgr : SingletonDestroyable<WallMgr>
{
    List<BumpWall> wallList=new List<BumpWall>();

    public static WallMgr Instance
    {
        get { return (WallMgr)mInstance; }
        set { mInstance = value; }
    }
	
	public void RegeistWall(BumpWall bw)
	{
	  if(!wallList.Contains(bw))
	     wallList.Add(bw);
	}
	
	public void DisregeistWall(BumpWall bw)
	{
	  if(wallList.Contains(bw))
	     wallList.Remove(bw);
	}
	
	public bool CheckWallCollsion(Monster m,ref Vector3 flyDir)
	{
       bool hashit=false;
	   Vector3 p=m.transform.position;
	   int i=0;
	   
       for(i=0;i<wallList.Count;i++)
	   {
	   Vector3 wallP=wallList[i].transform.position;
	
	       // The squared distance is compared with 2500, meaning a distance under 50. An offset of
	       // (30,40,0) gives exactly 2500 and does not count as a hit.
	       if(Vector3.SqrMagnitude(p-wallP)<2500)
		   {
		   hashit=true;
		   break;
		   }
	   }
	   
	   Vector3 up=Vector3.up;
	   
	   if(hashit)
	   {
	     up=wallList[i].transform.up;
	          
           // flyDir is changed only on a hit; with no hit it keeps the caller's value and false is
           // returned.
           flyDir=Vector3.Reflect(flyDir,up);
       }

     return hashit;
	}
	
	
}
