/*
 * Base for towers. Start records the starting position and registers with TowerMgr, and OnDestroy
 * unregisters. Subclasses that hide these with new call them through base.
 */
using UnityEngine;

public class Tower : MonoBehaviour {
	Vector3 oriPos;
	
	// Use this for initialization
	protected virtual void Start () {
		oriPos = this.transform.position;
		TowerMgr.Instance.RegTower(this);
	}
	
	protected virtual void OnDestroy()
	{
		TowerMgr.Instance.RemoveTower(this);
	}
	
	public void OnInScene()
	{
	}
}
