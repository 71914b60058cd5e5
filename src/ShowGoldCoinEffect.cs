using UnityEngine;

public class ShowGoldCoinEffect : MonoBehaviour
{
    public ParticleSystem GoldCoinPar;
    // Use this for initialization
    void OnSpawned()
    {
        // The coin effect returns itself to the bonus pool three seconds after each spawn, so
        // every reuse of the pooled object restarts the timer.
        Invoke("CoinSpawn",3f);
    }
    public void CoinSpawn()
    {
        // Checks the pool first so a coin already despawned elsewhere is not despawned twice.
        if (PoolManager.Pools["BonusPool"].IsSpawned(transform))
        {
            PoolManager.Pools["BonusPool"].Despawn(transform);
        }
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
