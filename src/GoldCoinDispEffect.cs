using UnityEngine;

public class GoldCoinDispEffect : MonoBehaviour {

    public ParticleSystem dispPar;

    void OnSpawned() {
        // Returns the effect to BonusPool two seconds after each spawn, if still spawned.
        Invoke("dispParSpawned", 2f);
    }

    public void dispParSpawned() {
        if (PoolManager.Pools["BonusPool"].IsSpawned(transform))
        {
            PoolManager.Pools["BonusPool"].Despawn(transform);
        }
    }

    

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
