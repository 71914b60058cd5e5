using UnityEngine;

public class FlashOfLightDespawned : MonoBehaviour {

    public FlashOfLightDespawned flashPar;

    /// <summary>
    /// Despawns five seconds after each spawn; the IsSpawned check skips objects already returned.
    /// </summary>
    void OnSpawned() {
        Invoke("flashDespawned", 5f);   
    }

    public void flashDespawned() {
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
