/*
 * Registers this wall with WallMgr on Start and unregisters it when destroyed.
 */
using UnityEngine;

public class BumpWall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		WallMgr.Instance.RegeistWall(this);
	}
	
	
	void OnDestroy()
	{
		WallMgr.Instance.DisregeistWall(this);
	}
	
}
