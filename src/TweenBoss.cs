/*
 * Linked bosses take turns being vulnerable: each SetUp takes the next tweenId from static
 * totalNum, and only the boss whose tweenId equals static canHurtId takes damage. A hit advances
 * canHurtId and refreshes the invulnerable animation on this boss and its partner, set by
 * SetTweenBoss, which must be called before any hit. Both die together once both healths reach
 * zero.
 */
using UnityEngine;
public class TweenBoss : NormalBoss {
	private TweenBoss tweenBoss;
	public static int totalNum = 0;
	public tk2dSpriteAnimator wudiAnim;
	int tweenId;
	public static int canHurtId = 0;
	
	public void SetTweenBoss(TweenBoss _tween){
		tweenBoss = _tween;
		
	}
	
	public override void  SetUp (BOSSTYPE bossType, FIRETYPE fireType, float _cdTime, int _fireCount, float _scale, bool hideHealth, int _maxHealth){
		base.SetUp (_scale, _maxHealth);
		myBossType = bossType;
		myFireType = fireType;
		cdTime = _cdTime;
		fireCount = _fireCount;
		HideHealth(hideHealth);
		switch(bossType){
		case BOSSTYPE.MOVING:
			StartMove();
			break;
		case BOSSTYPE.STANDING:
			break;
		case BOSSTYPE.FLASHING:
			StartFlash ();
			break;
		}
		
		tweenId = totalNum++;
		SetWuDiAnim();
		Debugger.Log("tweenId:>>"+tweenId);
	}
	
	public void SetWuDiAnim()
	{
		if(tweenId != canHurtId)
		{
			wudiAnim.gameObject.SetActive(true);
			HideHealth(true);
		}
		else
		{
			wudiAnim.gameObject.SetActive(false);
			HideHealth(false);
		}
		
	}
	
	public override void OnBombed ()
	{
		if (isDead || !canHurt)
		{
			return;
		}
		Debugger.Log("canHurtId!!!!!<<<><><><><>"+canHurtId);
		Debugger.Log("tweenId:>>"+tweenId);
		if(canHurtId != tweenId)
		{
			return;
		}
		
		canHurtId ++;
		// With totalNum 2, a hit while canHurtId is 0 moves it to 1, handing vulnerability to the
		// other boss.
		canHurtId %= totalNum;
		tweenBoss.SetWuDiAnim();
		SetWuDiAnim();
		CancelInvoke("StartMove");
		CancelInvoke("StartFlash");
		--health;
		if (health < 0)
		{
			health = 0;
		}
		UpdateHealthSpr();
		if (health <= 0 && tweenBoss.health <= 0)
		{
			tweenBoss.Dead();
			Dead();
		}
		else
		{
			canHurt = false;
			yunObj.SetActive(true);
			Invoke("CanHurt", 3.0f);
			try
			{
				iTween.StopByName(gameObject.name);
			}
			catch
			{
			}
		}
	}
}
