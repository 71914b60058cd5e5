/*
 * Every ten seconds it opens a five-second slow window. CheckSlow runs every 0.3 s and marks
 * monsters within 400 units as slowed during the window.
 */
using UnityEngine;

public class SlowTower : MonoBehaviour {
	
	float lastSlowTime;
	float slowCheckInterval = 0.3f;
	float slowCD = 10f;
	float slowLastTime = 5f;
	/// <summary>
	/// 400 * 400 = 160000, compared against squared distance.
	/// </summary>
	float slowRangeSqr = 400f * 400f;
	bool isSlowing = false;
	void Start () {
		lastSlowTime = Time.time;
		InvokeRepeating("CheckSlow",0f,slowCheckInterval);
	}
	
	void CheckSlow()
	{
		System.Collections.Generic.List<Monster> mList = MonsterListMgr.Instance.GetMyList();
		
		Vector3 towerPos = this.transform.position;
		
		foreach(Monster m in mList)
		{
			Vector3 monsterPos = m.transform.position;
			if(isSlowing && Vector3.SqrMagnitude(monsterPos - towerPos) < slowRangeSqr)
			{
				m.IsSlowed = true;
			}
			else
			{
				// Outside the window every monster is cleared, so slowing ends within 0.3 s after
				// StopSlow.
				m.IsSlowed = false;
			}
		}
	}
	
	void StopSlow()
	{
		isSlowing = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		//cd
		if(Time.time - lastSlowTime > slowCD)
		{
			lastSlowTime = Time.time;
			isSlowing = true;
			Invoke("StopSlow",slowLastTime);
		}
	}
}
