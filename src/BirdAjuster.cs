/*
 * Recolours monsters with two of three colour kinds, one per 0.03 seconds. ReTideBirds builds the
 * whole kind sequence, then starts SetOne, which re-invokes itself until the list ends while
 * IsAjusting stays true. Afterwards the shooter's kind is reset to the first kind if the sequence
 * lacks it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirdAjuster : MonoBehaviour {
	public bool IsAjusting = false;
	public void ReTideBirds(List<Monster> myList)
	{
		List<int> choosePool = new List<int>();
		kindList.Clear();
		
		choosePool.Add(1);
		choosePool.Add(2);
		choosePool.Add(3);
		// Drops one of kinds 1-3 at random, leaving exactly two to alternate between.
		choosePool.RemoveAt(Random.Range(0,3));
		
		
		float targetPrecent = 100.0f;
		float minus = 100.0f;
		float randomPrecent = 100.0f;
		int lastKind = choosePool[0];
		kindList.Add(lastKind);
		for(int i=1;i<myList.Count;i++)
		{
			// randomPrecent swings between 100 and 0, so kinds come in pairs: A, A, B, B, A...
			if(Random.Range(0.0f,100.0f) < randomPrecent)
			{
				kindList.Add(lastKind);
				randomPrecent -= minus;
			}
			else
			{
				int tmpIndex = Random.Range(0, choosePool.Count);
				while(true)
				{
					// With two pool entries and lastKind among them, this finds the other kind in
					// at most two passes.
					tmpIndex %=2;
					if(choosePool[tmpIndex] != lastKind)
					{
						kindList.Add(choosePool[tmpIndex]);
						break;
					}
					++tmpIndex;
				}
				
				randomPrecent = targetPrecent;
				
			}
			lastKind = kindList[i];
		}
		
		tmpList = myList;
		i=0;
		j=0;
		IsAjusting =true;
		SetOne();
	}
	
	private Dictionary<int, int> kindCounter = new Dictionary<int, int>();
	private List<int> kindList = new List<int>();// 算法
	
	private List<Monster> tmpList = new List<Monster>();// list
	int i;
	int j;
	private void SetOne()
	{
		// Stops once every slot is read; kindList has one entry per list item and is consumed only
		// by normal birds.
		if(i > tmpList.Count-1)
		{
		
			Debugger.Log("SetComplete"+kindList[0]);
			IsAjusting = false;
			if (!kindList.Contains(ShootPoint.Instance.GetNowKind()))
			{
				ShootPoint.Instance.SetNowKind(kindList[0]);
			}
			
			return;
		}
		
		if(!UtilAlgorithm.IsNormalBird(tmpList[i].GetKind())){
			++i;
			Invoke("SetOne",0.03f);
			return;
		}
		
		tmpList[i].SetKind(kindList[j]);
		ExplosionMgr.Instance.MakeColorChangeExp(tmpList[i].transform.position,kindList[j]);
		++i;
		++j;
		if(i < tmpList.Count) Invoke("SetOne",0.03f);
		else
		{
			Debugger.Log("SetComplete"+kindList[0]);
			IsAjusting = false;
			if (!kindList.Contains(ShootPoint.Instance.GetNowKind()))
				ShootPoint.Instance.SetNowKind(kindList[0]);
		}
	}
	
	
}
