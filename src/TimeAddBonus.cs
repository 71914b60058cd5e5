/*
 * Flies a time-bonus particle along a three-point iTween path to a fixed corner. It then adds its
 * time to the game clock and returns itself to the "BombExp" pool.
 */
using UnityEngine;

public class TimeAddBonus : MonoBehaviour {
	public ParticleSystem par;

	private float myAddTime;
	private float oriSize;


	public void SetUp (float time)
	{
		// Bonuses under 0.3 get smaller particles: 30 instead of 55.
		if (time < 0.3f) {
			par.startSize = 30;
		}
		else
		{
			par.startSize = 55;
		}

		par.Play();
		myAddTime = time;
		Vector3[] path = new Vector3[3];

		path[0] = transform.position;
		// The middle point gets a random offset of up to 100 sideways and -20 to 100 upward, so
		// each bonus takes a different arc.
		path[1] = new Vector3(path[0].x+Random.Range(-100f,100f),path[0].y+Random.Range(-20f,100f),-3);
		path[2] = new Vector3(-200,BackgroundHeightAdaption.CameraHeight-40,-3);

		// The tag marks the bonus as in flight; OnCollected clears it.
		gameObject.tag = "TimeAddBonus";

		iTween.MoveTo(gameObject,iTween.Hash("path",path,"easetype","linear","time",1.0f,"oncomplete","OnCollected"));
	}

	public void OnCollected ()
	{
		gameObject.tag = string.Empty;
		par.Stop();
		par.Clear();
		GameStateController.Instance.AddTime(myAddTime);
		// Despawns only when the pool reports this transform as spawned.
		if(PoolManager.Pools["BombExp"].IsSpawned(transform))
		{
			PoolManager.Pools["BombExp"].Despawn(transform);
		}
	}
}
