/*
 * Moves a pooled coin from its spawn point to a goal position along a jittered iTween path over
 * 0.8 s, then plays the coin sound and returns the coin to the GoldPool.
 */
using UnityEngine;

public class MakeGold : MonoBehaviour {

    private Vector3 goalPos;

	void Start () {
        SoundMgr.Instance.LoadSound("获得金币");
        gameObject.layer = 8;
	}

    public void Init(Vector3 pos) {
        goalPos = pos;
        Vector3 initPos = transform.position;
        Vector3[] path = new Vector3[4];
        path[0] = initPos;
        // The random offset leans upward, from -0.15 to 0.25 vertically.
        path[1] = initPos + Vector3.up * Random.Range(-0.15f, 0.25f) + Vector3.right * Random.Range(-0.2f, 0.2f);
        path[2] = path[1];
        path[3] = goalPos;
        iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "linear", "time", 0.8f, "oncomplete", "OnEnd"));
    }

    public void OnEnd() {
        SoundMgr.Instance.PlaySound("获得金币", false);
        if (PoolManager.Pools["GoldPool"].IsSpawned(transform))
        {
            iTween.Stop(gameObject);
            PoolManager.Pools["GoldPool"].Despawn(transform);
        } 
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
