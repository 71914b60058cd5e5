using UnityEngine;

/// <summary>
/// Where a ball is: in the chain on the path, flying after a shot, or gone back to its pool.
/// </summary>
public enum MonsterState
{
    MOVING,
    FLYING,
    DEAD
}

/// <summary>
/// A ball's special state: EAT swallows the next shot that hits it, SHEILD (ice) keeps the ball
/// from being cleared until a match next to it breaks the ice.
/// </summary>
public enum SpecialState
{
    NULL,
    EAT,
    SHEILD
}

/// <summary>
/// One ball: its kind (1 to 6 colours, 0 the pusher at the chain's tail, above 6 the special
/// balls), its step along the path while in the chain, and its flight after a shot.
/// </summary>
public class Monster : MonoBehaviour
{
    /// <summary>Distance between the centres of two touching balls, in steps (world units).</summary>
    public const float Size = 40f;

    public MonsterState myState = MonsterState.MOVING;
    public tk2dSprite mySpr;
    /// <summary>The ball's glow, in its colour.</summary>
    public BirdPar birdPar;

    int kind = 1;
    SpecialState special = SpecialState.NULL;
    float step;
    int pathIndex;
    Vector3 velocity;
    bool isEnemy;
    bool isSlowed;
    bool isDark;
    bool inWall;

    /// <summary>Balls that a special shot erases around where it lands (ERASE2).</summary>
    public int ElcCount;

    public int GetKind()
    {
        return kind;
    }

    public void SetKind(int _kind)
    {
        kind = _kind;
        RefreshLook();
        if (birdPar != null)
            birdPar.SetColor(UtilAlgorithm.GetColorByKind(kind));
    }

    public float GetStep()
    {
        return step;
    }

    public int PathIndex
    {
        get { return pathIndex; }
        set { pathIndex = value; }
    }

    /// <summary>Puts the ball at a step of its path.</summary>
    public void SetStep(float _step)
    {
        step = _step;
        Vector3 pos = LevelMgr.Instance.GetPosByStep(step, pathIndex);
        pos.z = transform.position.z;
        transform.position = pos;
    }

    public SpecialState Special
    {
        get { return special; }
    }

    public void SetSpecial(SpecialState state)
    {
        special = state;
        RefreshLook();
    }

    public bool IsEnemy
    {
        get { return isEnemy; }
        set { isEnemy = value; }
    }

    public bool IsSlowed
    {
        get { return isSlowed; }
        set { isSlowed = value; }
    }

    public Vector3 Velocity
    {
        get { return velocity; }
    }

    /// <summary>Launches the ball; it flies until it hits the chain or leaves the screen.</summary>
    public void OnShoot(Vector3 _velocity)
    {
        velocity = _velocity;
        velocity.z = 0;
        isEnemy = false;
        myState = MonsterState.FLYING;
    }

    /// <summary>Darkens the ball (tutorial highlights darken all but the one shown).</summary>
    public void Dark(bool dark)
    {
        isDark = dark;
        RefreshLook();
    }

    void RefreshLook()
    {
        if (mySpr == null)
            return;
        mySpr.SetSprite("b" + kind + (special == SpecialState.NULL ? string.Empty : "_" + special)
            + (isDark ? "_dark" : string.Empty));
    }

    /// <summary>Leaves the chain and the flight and goes back to the pool.</summary>
    public void SelfDespawn()
    {
        myState = MonsterState.DEAD;
        velocity = Vector3.zero;
        isEnemy = false;
        isSlowed = false;
        isDark = false;
        special = SpecialState.NULL;
        ElcCount = 0;
        MonsterListMgr.Instance.Forget(this);
        if (PoolManager.Pools["MonsterPool"].IsSpawned(transform))
            PoolManager.Pools["MonsterPool"].Despawn(transform);
        else
            Destroy(gameObject);
    }

    /// <summary>A player's shot hitting an enemy tower takes one of its health; one hitting a boss hurts it.</summary>
    bool HitsTowerOrBoss()
    {
        if (BadTower.IfBadTowerCollision(this))
        {
            foreach (BadTower t in BadTower.btList)
            {
                if (Vector3.SqrMagnitude(t.transform.position - transform.position) < 80 * 80)
                {
                    t.AddHealth(-1);
                    break;
                }
            }
            return true;
        }
        return BossMgr.HasBoss && BossMgr.Instance.CheckCollision(transform.position);
    }

    void OnSpawned()
    {
        myState = MonsterState.MOVING;
        pathIndex = 0;
        inWall = false;
    }

    void Update()
    {
        if (myState == MonsterState.FLYING)
            Fly(UtilAlgorithm.GetDeltaTime());
    }

    /// <summary>
    /// One step of flight: bounces off a wall it comes to (once while it is at the wall); a
    /// player's shot ends on a tower or boss it hits and collects the bonuses and pickups it
    /// meets; a ball joins the chain where it touches it, and goes when it leaves the screen.
    /// </summary>
    public void Fly(float dt)
    {
        transform.position += velocity * dt;
        Vector3 v = velocity;
        bool hitWall = WallMgr.Instance.CheckWallCollsion(this, ref v);
        if (hitWall && !inWall)
            velocity = v;
        inWall = hitWall;
        if (!isEnemy && HitsTowerOrBoss())
        {
            SelfDespawn();
            return;
        }
        if (!isEnemy)
            BonusTower.CheckBonusCollsion(this);
        if (MonsterListMgr.Instance.CheckHit(this))
            return;
        if (!isEnemy)
            SkillBonusMgr.Instance.IfBonusCollision(this);
        Vector3 p = transform.position;
        float h = BackgroundHeightAdaption.CameraHeight;
        float w = h * Screen.width / Screen.height;
        if (p.x > w + Size || p.x < -w - Size || p.y > h + Size || p.y < -h - Size)
        {
            MonsterListMgr.Instance.OnShotMissed(this);
            SelfDespawn();
        }
    }
}
