/*
 * Singleton registry of live towers, which add and remove themselves. It forwards OnInScene to
 * each tower and reports the first tower's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerMgr : SingletonDestroyable<TowerMgr> {
	public static new TowerMgr Instance
    {
        // The base class stores mInstance untyped, so it is cast here.
        get { return (TowerMgr)mInstance; }
        set { mInstance = value; }
    }
	
	List<Tower> towerList = new List<Tower>();
	
	public TowerMgr(){}
	
	public void RegTower(Tower t)
	{
		
		
		// The Contains check keeps each tower listed only once.
		if(!towerList.Contains(t))
		{
			towerList.Add(t);
		}
	}
	
	public void RemoveTower(Tower t)
	{
		if(towerList.Contains(t))
		{
			towerList.Remove(t);
		}
	}
	
	// Use this for initialization
	void Awake () {
		towerList.Clear();
	}
	
	public void OnInScene()
	{
		foreach(Tower t in towerList)
		{
			t.OnInScene();
		}
	}
	
	public Vector3 GetTowerPos(){
		//check 数量1
		if(towerList.Count > 0)
			return towerList[0].transform.position;
		
		// Vector3.zero is returned when no tower is registered.
		return Vector3.zero;
	}
}
