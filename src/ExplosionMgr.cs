/*
 * Spawns pooled particle effects, coins, bonuses and missiles at requested positions, mostly from
 * the BombExp pool, and plays their sounds. Start prewarms that pool and preloads the two sounds.
 * The gold-coin effects share state: ShowGoldCoinEffect stores showPar, FlashOfLightEffect places
 * its flash from showPar and stores flashPar, and DispGoldCoin uses both, so they must be called
 * in that order. MakePath likewise stores the spawned trails for PathComplete and Path2Complete to
 * despawn.
 */
using UnityEngine;
public class ExplosionMgr : SingletonDestroyable<ExplosionMgr>
{
	
	public ParticleSystem bombPar;
	public ParticleSystem colorErasePar;
	public ParticleSystem roarPar;
	public ParticleSystem showGoldCoin;
	public ParticleSystem goldCoinDisp;
	public ParticleSystem electricPar;
	public ParticleSystem colorChangePar;
	public ParticleSystem pathPar;
	public ParticleSystem timeAddPar;
	public CounterMissile counterMissile;
	public ParticleSystem birdPar;
	public ParticleSystem[] comboPar;
	public ParticleSystem[] pingJiaPar;
	public ParticleSystem nicePar;
	public ParticleSystem icePar;
	public ParticleSystem fireBombPar;
	public ParticleSystem crystalPar;
	public ParticleSystem timeVFXPar;
	public ParticleSystem iceBreakPar;
	public FlyMonster flyPrefab;
	public FlashOfLightDespawned flashOfLight;
	private ParticleSystem showPar;
	private FlashOfLightDespawned flashPar;
	
	private ParticleSystem _pathPar;
	private ParticleSystem _pathPar2;
	/// <summary>
	/// Hides the base Instance and reads or writes the shared mInstance field, cast to this type.
	/// </summary>
	public static new ExplosionMgr Instance
	{
	    set { SingletonDestroyable<ExplosionMgr>.mInstance = value; }
		get {return (ExplosionMgr)SingletonDestroyable<ExplosionMgr>.mInstance;}
	}
	
	void Awake ()
	{
		// Done in Awake so the dictionaries are ready before Start runs, including this class's
		// own Start.
		UtilAlgorithm.InitDic();
		
		
	}
	
	void Start () {
		Transform t;
		// Prewarms the BombExp pool: each effect type is spawned 10 or 15 times and parked 1000
		// units above the origin.
		for(int i = 0;i < 15;i ++){
			t = PoolManager.Pools["BombExp"].Spawn(birdPar.transform);
			t.position = Vector3.up * 1000;
		}
		for(int i = 0;i < 15;i ++){
			t = PoolManager.Pools["BombExp"].Spawn(flyPrefab.transform);
			t.position = Vector3.up * 1000;
			FlyMonster m = t.GetComponent<FlyMonster>();
			// Each flying coin is initialised with kind 0 and despawned straight away.
			m.Init(0);
			m.DespawnSelf();
		}
		for(int i = 0;i < 10;i ++){
			t = PoolManager.Pools["BombExp"].Spawn(electricPar.transform);
			t.position = Vector3.up * 1000;
		}
		for(int i = 0;i < 10;i ++){
			t = PoolManager.Pools["BombExp"].Spawn(colorChangePar.transform);
			t.position = Vector3.up * 1000;
		}
		for(int i = 0;i < 10;i ++){
			t = PoolManager.Pools["BombExp"].Spawn(timeAddPar.transform);
			t.position = Vector3.up * 1000;
			// Each time bonus is set up with 0 seconds and marked collected.
			t.GetComponent<TimeAddBonus>().SetUp(0);
			t.GetComponent<TimeAddBonus>().OnCollected();

		}
		// Preloads the sounds that MakeBombExp and MakeColorChangeExp play.
		SoundMgr.Instance.LoadSound("爆炸");
		SoundMgr.Instance.LoadSound("染色");
	}
	
	public void FlashOfLightEffect()
	{
		flashPar = PoolManager.Pools["BonusPool"].Spawn(flashOfLight.transform).GetComponent<FlashOfLightDespawned>();
		// Needs showPar from an earlier ShowGoldCoinEffect; subtracting twice Vector3.back puts
		// the flash 2 units further along +z.
		flashPar.transform.position = showPar.transform.position - Vector3.back * 2;
		flashPar.particleSystem.enableEmission = true;
	}
	
	public void PlayNice()
	{
	}
	
	public void PlayIce(bool isPlay)
	{
		if (isPlay)
		{
			icePar.Play();
		}
		else
		{
			icePar.Clear();
			icePar.Stop();
		}
	}
	
	public void PlayIceBreakPar(Vector3 pos)
	{
		ParticleSystem variousParticle = PoolManager.Pools["BombExp"].Spawn(iceBreakPar.transform,pos,Quaternion.identity).GetComponent<ParticleSystem>();
		variousParticle.transform.position = pos;
		variousParticle.Play();
	}
	
	public void ShowGoldCoinEffect(Vector3 pos)
	{
		 
		showPar = PoolManager.Pools["BonusPool"].Spawn(showGoldCoin.transform).GetComponent<ParticleSystem>();
		showPar.transform.position = pos + Vector3.back;
		// Aims the effect at a point far up the y axis, so it faces roughly straight up from pos.
		showPar.transform.LookAt(new Vector3(0,1111111,0));
	}
	
	public void GoldCoinDispEffect()
	{
		ParticleSystem flyPar = PoolManager.Pools["BonusPool"].Spawn(goldCoinDisp.transform).GetComponent<ParticleSystem>();
		// Also depends on showPar: 50 units above it and 1 unit toward -z.
		flyPar.transform.position = showPar.transform.position + (Vector3.up * 50) + Vector3.back;
	}
	
	public void DispGoldCoin()
	{
		GoldCoinDispEffect();
		// flashPar must come from an earlier FlashOfLightEffect call.
		flashPar.flashDespawned();
		BonusTower.isBonusTowerMoving = false;
	}
	
	public void MakeBombExp (Vector3 pos)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(bombPar.transform).GetComponent<ParticleSystem>();
		exp.transform.position = pos;
		exp.Play();
		SoundMgr.Instance.PlaySound("爆炸",false);
	}
	
	public void MakeCrystalPar (Vector3 pos)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(crystalPar.transform).GetComponent<ParticleSystem>();
		exp.transform.position = pos;
		exp.Play();
	}
	
	public void MakeTimeAddPar (Vector3 pos, float addTime = 5, bool isRelife = false)
	{
		// In normal levels the time bonus appears only when isRelife is true; other levels always
		// get it.
		if (LevelMgr.Instance.IsNormalLevel() && !isRelife)
		{
			return;
		}
		TimeAddBonus timeAdd = PoolManager.Pools["BombExp"].Spawn(timeAddPar.transform,pos,Quaternion.identity).GetComponent<TimeAddBonus>();
		timeAdd.SetUp(addTime);
	}
	
	public void MakeTimeVFXPar()
	{
		TimeAddVFX timeAdd = PoolManager.Pools["BombExp"].Spawn(timeVFXPar.transform,InGameUI.Instance.timeText.transform.position,Quaternion.identity).GetComponent<TimeAddVFX>();
		timeAdd.SetUp();
	}
	
	public void MakeCounterMissile(Vector3 pos)
	{
		CounterMissile counter = PoolManager.Pools["BombExp"].Spawn(counterMissile.transform,pos,Quaternion.identity).GetComponent<CounterMissile>();
	}
	
	public void MakeComboPar (int _index, Vector3 pos)
	{
		// Only indices 0 to 5 are served, so comboPar needs six entries; index 6 returns with
		// nothing spawned.
		if (_index > 5)
		{
			return;
		}
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(comboPar[_index].transform,pos,Quaternion.identity).GetComponent<ParticleSystem>();
		exp.Play();
	}
	
	public void MakePingJiaPar (int _index, Vector3 pos)
	{
		// Indices 0 to 4 pass, so pingJiaPar needs five entries.
		if (_index > 4)
		{
			return;
		}
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(pingJiaPar[_index].transform,pos,Quaternion.identity).GetComponent<ParticleSystem>();
		exp.Play();
	}
	
	public void MakeFireBombPar ()
	{
		
		// Uses the single assigned instance, not a pooled copy, moved to the shooter each call.
		fireBombPar.transform.position = ShootPoint.Instance.transform.position;
		fireBombPar.Play();
	}
	public void MakePath ()
	{
		Vector3[] myPath = iTweenPath.GetPath("path1");
		
		// The trail starts at the first waypoint of path1 and moves along it at speed 2000 with
		// linear easing.
		_pathPar = PoolManager.Pools["BombExp"].Spawn(pathPar.transform,myPath[0],Quaternion.identity).GetComponent<ParticleSystem>();
		_pathPar.Play();
		iTween.MoveTo(_pathPar.gameObject,iTween.Hash("path",myPath,"speed",2000,
		"oncomplete","PathComplete","easeType",iTween.EaseType.linear));
		if(LevelConfig.DoublePath){
			// Any exception while setting up the second trail is swallowed, so the first trail
			// still runs alone.
			try{
				Vector3[] myPath1 = iTweenPath.GetPath("path2");
				
				_pathPar2 = PoolManager.Pools["BombExp"].Spawn(pathPar.transform,myPath1[0],Quaternion.identity).GetComponent<ParticleSystem>();
				_pathPar2.Play();
				iTween.MoveTo(_pathPar2.gameObject,iTween.Hash("path",myPath1,"speed",2000,
				                                              "oncomplete","Path2Complete","easeType",iTween.EaseType.linear));
			}catch{
				
			}
		}
	}
	
	void PathComplete ()
	{
		// _pathPar holds only the trail from the latest MakePath call.
		PoolManager.Pools["BombExp"].Despawn(_pathPar.transform);
		
		
	}
	void Path2Complete()
	{
		PoolManager.Pools["BombExp"].Despawn(_pathPar2.transform);
	}
	
	public void MakeColorEraseExp (Vector3 pos, int kind)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(colorErasePar.transform).GetComponent<ParticleSystem>();
		exp.transform.position = pos;
		
		// Tints the effect with the colour mapped to kind.
		exp.startColor = UtilAlgorithm.GetColorByKind(kind);
		exp.Play();
	}
	
	public void MakeRoarExp (Vector3 pos)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(roarPar.transform).GetComponent<ParticleSystem>();
		exp.transform.position = pos;
		exp.Play();
	}
	
	public void MakeColorChangeExp (Vector3 pos, int kind)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(colorChangePar.transform).GetComponent<ParticleSystem>();
		// Offset 1 unit toward -z from pos.
		exp.transform.position = pos + Vector3.back;
		exp.startColor = UtilAlgorithm.GetColorByKind(kind);
		exp.Play();
		SoundMgr.Instance.PlaySound("染色",false);
	}
	
	public void MakeElectric (Vector3 pos)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(electricPar.transform).GetComponent<ParticleSystem>();
		// Offset 4 units toward -z.
		exp.transform.position = pos + Vector3.back * 4;
		exp.Play();
	}
	
	public void MakeIceExp (Vector3 pos)
	{
		// Reuses the colour-erase prefab without setting a colour.
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(colorErasePar.transform).GetComponent<ParticleSystem>();
		exp.transform.position = pos;
		exp.Play();
	}
	
	public void MakeBirdExp (Vector3 pos, int kind)
	{
		ParticleSystem exp = PoolManager.Pools["BombExp"].Spawn(birdPar.transform).GetComponent<ParticleSystem>();
		exp.transform.position = pos;
		exp.startColor = UtilAlgorithm.GetColorByKind(kind);
	}
	
	public void MakeCoins (Vector3 pos, int num, int kind = 0)
	{
		// Spawns num coins at the same spot, each initialised with kind; num of 0 or less spawns
		// none.
		for (int i = 0 ; i < num ; ++i)
		{
			FlyMonster fly = PoolManager.Pools["BombExp"].Spawn(flyPrefab.transform,pos,Quaternion.identity).GetComponent<FlyMonster>();
			fly.Init(kind);
		}
	}
	
}
