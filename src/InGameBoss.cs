using UnityEngine;

/// <summary>
/// The bosses' base: health and its bar, the stun after a hit (yunObj shown while it can't be
/// hurt), and the firing loop running FireProc every cdTime seconds while it may fire. Bosses come
/// from BossMgr's "BombExp" pool, so SetUp makes each one new again.
/// </summary>
public abstract class InGameBoss : MonoBehaviour
{
    public GameObject yunObj;
    public tk2dClippedSprite healthSpr;
    public tk2dSpriteAnimator bossAnim;
    public Monster monsterPrefab;
    public float speed = 150f;

    protected int health;
    protected bool canHurt;
    protected bool isDead;
    protected BOSSTYPE myBossType;
    protected FIRETYPE myFireType;
    protected float cdTime = 5f;
    protected int fireCount = 1;
    protected float oriY;
    protected Monster mMonster;

    protected int maxHealth = 3;
    float baseSpeed = -1f;
    bool canFire;
    float lastFireTime;

    public void SetUp(float scale, int _maxHealth)
    {
        transform.localScale = Vector3.one * scale;
        transform.rotation = Quaternion.identity;
        maxHealth = _maxHealth;
        health = _maxHealth;
        isDead = false;
        canHurt = true;
        canFire = true;
        lastFireTime = Time.time;
        // The debug panel's speed, while it is on, scales how fast the bosses move.
        if (baseSpeed < 0)
            baseSpeed = speed;
        speed = baseSpeed * (LevelDebuger.UseDebuger ? LevelDebuger.Speed : 1f);
        yunObj.SetActive(false);
        HideHealth(false);
        UpdateHealthSpr();
        bossAnim.Play("idle");
    }

    public void SetCanFire(bool can)
    {
        canFire = can;
        lastFireTime = Time.time;
    }

    /// <summary>One volley.</summary>
    protected abstract void FireProc();

    public void PreFire()
    {
        bossAnim.Play("fire");
        bossAnim.AnimationCompleted = OnFireAnimEnd;
    }

    void OnFireAnimEnd(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
    {
        anim.AnimationCompleted = null;
        if (!isDead)
            anim.Play("idle");
    }

    /// <summary>Hit by a bomb: one health less and a stun, by the boss's own rules.</summary>
    public abstract void OnBombed();

    /// <summary>
    /// A flying ball hit it: it takes the hit as a bomb's.
    /// </summary>
    public void OnCollision()
    {
        OnBombed();
    }

    public virtual void CanHurt()
    {
        canHurt = true;
        yunObj.SetActive(false);
    }

    public virtual void CancelCanHurtInvoke()
    {
        CancelInvoke("CanHurt");
    }

    public void HideHealth(bool hide)
    {
        healthSpr.gameObject.SetActive(!hide);
    }

    public void UpdateHealthSpr()
    {
        healthSpr.ClipRect = new Rect(0, 0, Mathf.Max(health, 0) / (float)maxHealth, 1);
    }

    /// <summary>
    /// Stops its moves and fire; a second later it leaves BossMgr's list (not at once, as BossMgr
    /// may be walking the list) and goes back to the pool, and the fall of a boss stage's last
    /// boss wins the level.
    /// </summary>
    public void Dead()
    {
        if (isDead)
            return;
        isDead = true;
        canHurt = false;
        CancelInvoke("CanHurt");
        iTween.Stop(gameObject);
        yunObj.SetActive(false);
        bossAnim.Play("dead");
        Invoke("Despawn", 1f);
    }

    void Despawn()
    {
        BossMgr.Instance.RemoveBoss(this);
        BossMgr.Instance.DespawnBoss(this);
        if (!BossMgr.HasBoss && LevelConfig.Current != null && LevelConfig.Current.HasBoss)
            MonsterListMgr.Instance.OnGameWin();
    }

    protected virtual void Update()
    {
        if (isDead || !canFire || !canHurt || GameStateController.Instance.IsOver())
            return;
        if (Time.time - lastFireTime > cdTime)
        {
            lastFireTime = Time.time;
            FireProc();
        }
    }
}
