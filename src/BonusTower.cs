/*
 * Every nine seconds it spawns a pooled Bonus pickup above the tower, plays coin and flash
 * effects, and tracks live pickups in a static list. CheckBonusCollsion lets a monster collect the
 * first pickup within 60 units for 1000 points. Spawning sets isBonusTowerMoving. While it is
 * false, Update holds the animation on frame 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusTower : Tower {
	
	public Bonus bonusPrefab;
	public tk2dSpriteAnimator BonusTowerAnim;
	
	float startTime = 0;
	float lastBonusTime;
	float bonusTimeCD = 9;
	
	static List<Bonus> bonusList = new List<Bonus>();
	public static bool isBonusTowerMoving = false;
	
	// Use this for initialization
	new protected void Start () {
		base.Start();
		startTime = 0;
		lastBonusTime = Time.time;
		// The list is static and outlives tower instances, so pickups from a previous scene are
		// dropped here.
		bonusList.Clear();
		
		BonusTowerAnim.SetFrame(1);
		BonusTowerAnim.Stop();
	}
	
	new void OnDestroy()
	{
		base.OnDestroy();
		bonusList.Clear();
	}
	
	private void CreateBonus()
	{
		Bonus bs = PoolManager.Pools["BonusPool"].Spawn(bonusPrefab.transform).GetComponent<Bonus>();
		
		// The pickup sits 50 units above the tower, and Vector3.back pulls it one unit toward the
		// camera.
		bs.transform.position = transform.position + Vector3.up * 50 + Vector3.back;
		bonusList.Add(bs);
        ExplosionMgr.Instance.ShowGoldCoinEffect(transform.position);
        ExplosionMgr.Instance.FlashOfLightEffect();

        //animation
        BonusTowerAnim.Play();
		
		isBonusTowerMoving = true;
    }
	
	public static void RemoveBonus(Bonus b){
		bonusList.Remove(b);
	}
	
	public static bool CheckBonusCollsion(Monster m)
	{
		bool collided = false;
		if(bonusList.Count < 1)
			return collided;
		Vector3 pos = m.transform.position;
		
		for(int i=0; i<bonusList.Count; i++)
		{
			Vector3 pos1 = bonusList[i].transform.position;
			// 60*60 = 3600, a pickup radius of 60 units.
			if(Vector3.SqrMagnitude(pos - pos1) < 60*60){
				collided = true;
				
				
				ScoreMgr.Instance.AddScore(1000);
				ScoreMgr.Instance.ShowScoreAt(pos1, 1000);
				ExplosionMgr.Instance.DispGoldCoin();
				
				
				// SelfDespawn also removes the entry from bonusList, so the loop must break right
				// after it.
				bonusList[i].SelfDespawn();
				break;
			}
		}
		
		return collided;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - lastBonusTime > bonusTimeCD)
		{
			lastBonusTime = Time.time;
			CreateBonus();
		}
		
		// A collected pickup clears this flag (ExplosionMgr.DispGoldCoin), and the idle frame holds.
		if(!isBonusTowerMoving)
		{
			BonusTowerAnim.SetFrame(1);
			BonusTowerAnim.Stop(); 
		}
		
		
	}
}
