/*
 * Flies a particle effect from the time label to the score label over one second, then stops it
 * and returns it to the "BombExp" pool.
 */
using UnityEngine;

public class TimeAddVFX : MonoBehaviour {
	public ParticleSystem par;
	
	private float myAddTime;

	public void SetUp ()
	{
		par.Play();

		Vector3[] path = new Vector3[3];
		
		path[0] = InGameUI.Instance.timeText.transform.position;
		// The midpoint jitters by at most 0.1 around the time label, and its z is forced to 0.
		path[1] = new Vector3(path[0].x+Random.Range(-0.1f,0.1f),path[0].y+Random.Range(-0.1f,0.1f),0);
		path[2] = InGameUI.Instance.myScoreText.transform.position;

		iTween.MoveTo(gameObject,iTween.Hash("path",path,"easetype","linear","time",1.0f,"oncomplete","OnCollected"));
	}

	public void OnCollected ()
	{
		par.Stop();
		par.Clear();
		if(PoolManager.Pools["BombExp"].IsSpawned(transform))
		{
			PoolManager.Pools["BombExp"].Despawn(transform);
		}
	}
}
