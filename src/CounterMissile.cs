using UnityEngine;

/// <summary>
/// 反击导弹: a pooled missile effect of the "BombExp" pool; ExplosionMgr spawns it where it
/// starts. It flies up off the screen, and goes back to the pool after its time.
/// </summary>
public class CounterMissile : MonoBehaviour
{
    public float speed = 600f;
    public float lifeTime = 1.5f;

    void OnSpawned()
    {
        CancelInvoke("Despawn");
        Invoke("Despawn", lifeTime);
    }

    void Update()
    {
        transform.position += Vector3.up * speed * Time.deltaTime;
    }

    void Despawn()
    {
        if (PoolManager.Pools["BombExp"].IsSpawned(transform))
        {
            PoolManager.Pools["BombExp"].Despawn(transform);
        }
    }
}
