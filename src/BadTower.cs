/*
 * An enemy tower that every few seconds launches a monster of a new kind into the monster chain,
 * and dies once its health reaches zero. Start adds it to the static btList that
 * IfBadTowerCollision scans. AddHealth and OnDestroy take it out of that list. Update fires only
 * when the cooldown has passed and MonsterListMgr is not pushing. SearchAndFire then picks a slot
 * whose neighbours differ from the new kind, and FireTo spawns a pooled flying monster aimed at
 * the level position five steps off the target's step. After death, Update shrinks, spins and
 * drifts the tower each frame until its scale reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class BadTower : Tower{
	
	private float startTime;
	private float searchRangeSqr = 90000;	//300 * 300
	private float cdTime = 5;
	private float maxHp = 3;
	private float myHp = 3;
	private bool isDead;
	
	private float scale = 1;
	private float position = 1;
	
	public bool isRunMonster = false;
	
	public static List<BadTower> btList = new List<BadTower>();
	
	public Monster monsterPrefab;
	public tk2dSpriteAnimator myAnim;
	public tk2dClippedSprite mySlider;
	
	private Monster mMonster;
	
	// Use this for initialization
	protected new void Start () {
		base.Start();
		this.startTime = Time.time;
		this.maxHp =  3;
		this.myHp = maxHp;
		isDead = false;
		// The clip width is myHp / maxHp, so the health bar shows full at 1 and empty at 0.
		mySlider.ClipRect = new Rect(0, 0, myHp / maxHp, 1);
		
		if(!btList.Contains(this))
        {
            btList.Add(this);
        }
	}
	
	protected new void OnDestroy()
    {
        base.OnDestroy();
        if(btList.Contains(this))
        {
            btList.Remove(this);
        }
    }
	
	public static bool IfBadTowerCollision(Monster m){
		bool collided = false;
		foreach(BadTower bad in btList)
		{
			// Squared distances are compared, so no square root is needed: 80*80 = 6400 means any
			// monster within 80 units of a live tower counts as a hit.
			if(Vector3.SqrMagnitude(bad.transform.position - m.transform.position) < 80*80){
				collided = true;
				break;
			}
		}
		
		return collided;
	}
	public void AddHealth(float delta)
	{
		myHp+=delta;
		mySlider.ClipRect = new Rect(0, 0, myHp / maxHp, 1);
		// Using 0.01 instead of 0 lets float drift from repeated deltas still count as dead.
		if(myHp<=0.01f){
			// The 0.8 s delay lets the death spin in Update play before the win is reported.
			Invoke("OnDeath",0.8f);
			isDead = true ;
			MonsterListMgr.Instance.Pause = true;
			if(btList.Contains(this))
			{
				btList.Remove(this);
			}
		}
	}
	
	void OnDeath()
	{
		MonsterListMgr.Instance.OnGameWin();
	}
	private void SearchAndFire()
	{
		List<Monster> monsterInList = MonsterListMgr.Instance.GetMyList();
		
		if(monsterInList.Count < 2){	//两个都要存
			return;
		}
		
		// The int Random.Range excludes its upper bound, so the start index runs from 1 to
		// Count-2. With Count 5 it is 1, 2 or 3. With Count 2 it is 1, and the loop below does not
		// run.
		int startIndex = UnityEngine.Random.Range(1, monsterInList.Count - 1);	//不能发射到最后两个
		Vector3 towerPos = this.transform.position;
		
		for(int i=startIndex; i<monsterInList.Count - 1; i++)
		{
			int newKind = monsterInList[i].GetKind();
			// Run mode always uses kind 9. Otherwise the kind is 1, 2 or 3, because the upper
			// bound is excluded.
			if(isRunMonster)
				newKind = 9;
			else
				newKind = UnityEngine.Random.Range(1,4);
			
			//不孵化和自己一样的
			int kindPrevious = monsterInList[i].GetKind();
			int kindAfter = monsterInList[i+1].GetKind();
			
			// The new kind must match neither neighbour, and slots next to kind 0 are skipped. The
			// break limits it to one shot per call.
			if(newKind != kindPrevious && newKind != kindAfter && kindPrevious != 0 && kindAfter != 0)
			{
				PreFire();
				FireTo(monsterInList[i],newKind);
				
				break;
			}
			
			
			
		}		
	}
	
	void FireTo(Monster m,int kind)
	{
		mMonster = PoolManager.Pools["MonsterPool"].Spawn(monsterPrefab.transform).GetComponent<Monster>();
		mMonster.SetKind(kind);
		mMonster.SetSpecial(SpecialState.NULL);
		mMonster.myState = MonsterState.FLYING;
		
		Vector3 pos = this.transform.position;
		
		Vector3 targetNextPos = LevelMgr.Instance.GetPosByStep(m.GetStep() - 5f,0);
		mMonster.transform.position = pos;
		Vector3 dir = new Vector3(targetNextPos.x - pos.x, targetNextPos.y - pos.y, 0);
		dir.Normalize();
		// The direction is normalized first, so every shot flies at a speed of 1000 units
		// regardless of distance.
		mMonster.OnShoot(dir * 1000);
		mMonster.IsEnemy = true;
		
		SoundMgr.Instance.PlaySound("发射",false);
	}
	
	void PreFire()
	{
	}
	
	public void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
		//cancel event
		myAnim.AnimationCompleted = null;
    }

	// Update is called once per frame
	void Update () {
		
		if(Time.time - startTime > cdTime && isDead == false)
		{
			if(!MonsterListMgr.Instance.IsPushingBall())
			{
				startTime = Time.time;
				SearchAndFire();
			}
			else
			{
				// This sets the elapsed time to cdTime - 1 (4 s), so the tower tries again about
				// one second later.
				startTime = Time.time - cdTime + 1;
			}
			
		}
		
		
		
		
		if(isDead == true && scale >0 )
		{
			// Scale drops 0.01 per frame, about 100 frames to vanish. The offset grows by 0.2 each
			// frame, so the drift speeds up.
			scale = scale - 0.01f;
			position += 0.2f;
			transform.position = new Vector3(transform.position.x - position,transform.position.y + position * 2,0);
			transform.localScale = new Vector3(scale,scale,scale);
			transform.Rotate(new Vector3(0,0,10));
		}
	}
	
}
