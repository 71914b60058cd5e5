/*
 * A boss bullet that flies straight toward the shoot point's position at the moment of firing, at
 * 500 units per second. Each frame it moves, damages the shoot point if it comes within 90 units,
 * and returns to the pool when it hits or leaves the square from -2000 to 2000 on x and y.
 */
using UnityEngine;

public class BullBullet : MonoBehaviour
{
    Vector3 velocity;
    Vector3 dir;
    int kind;

    public ParticleSystem myPar;

    // Use this for initialization
    void OnSpawned()
    {
        // Pooled instances are reused, so velocity is cleared and the bullet stays still until
        // Fire sets it.
        kind = 0;
        velocity = Vector3.zero;
    }

    public void Fire()
    {
        // The direction is taken once, so the bullet does not follow the shoot point after this.
        dir = ShootPoint.Instance.transform.position - transform.position;
        dir.Normalize();
        velocity = dir * 500f;

    }
    void SelfDespawn()
    {
        myPar.Stop();
        myPar.Clear();
        PoolManager.Pools["BulletPool"].Despawn(transform);
    }

    bool OutOfScreen()
    {
        Vector3 p = transform.position;
        return p.x > 2000 || p.x < -2000 || p.y > 2000 || p.y < -2000;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(velocity * Time.deltaTime);
        // The squared distance is compared with 8100 (90 squared), which avoids a square root.
        if(Vector3.SqrMagnitude(transform.position - ShootPoint.Instance.transform.position) < 90 * 90)
        {
            ShootPoint.Instance.ShootedByBoss();
            SelfDespawn();
        }

        if (OutOfScreen())
        {
            SelfDespawn();
        }
    }
}
