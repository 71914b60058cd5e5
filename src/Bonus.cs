/*
 * A pooled pickup that plays its animation when spawned and despawns itself after five seconds
 * unless collected first.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {
	
	public tk2dSpriteAnimator bonusSpr;
	
	private void OnSpawned()
	{
		bonusSpr.Play();
		
		Invoke("SelfDespawn", 5);
	}
	
	public void SelfDespawn()
	{
		// This check stops a second despawn when collection and the timer both call this.
		if(PoolManager.Pools["BonusPool"].IsSpawned(transform))
		{
			PoolManager.Pools["BonusPool"].Despawn(transform);
			BonusTower.RemoveBonus(this);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
