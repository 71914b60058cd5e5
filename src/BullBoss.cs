/*
 * A bombable boss that shuttles in a straight line between two scene markers. SetUp puts it at the
 * start point and begins the leg toward the end point. StartDown and StartUp chain each other
 * through iTween oncomplete callbacks. A bomb stops the tween and costs one health. Unless that
 * kills the boss, it is stunned for three seconds, after which CanHurt resumes the leg toward the
 * end point from wherever the boss stopped.
 */
using UnityEngine;

public class BullBoss : InGameBoss
{

    Vector3 startPos;
    Vector3 endPos;

    public BullBullet bulletPrefab;

    public void SetUp(float _scale, int _maxHealth)
    {
        base.SetUp(_scale, _maxHealth);

        // If either marker is missing, Find returns null and reading its transform throws. The
        // catch then places both points 30 units in from the left screen edge, 100 units inside
        // the camera's top and bottom heights.
        try
        {
            startPos = GameObject.Find("startTrans").transform.position;
            endPos = GameObject.Find("endTrans").transform.position;
        }
        catch
        {
            Debugger.Log("start || end Pos not found!<<");
            startPos = new Vector3(-Screen.width / 2 + 30, BackgroundHeightAdaption.CameraHeight - 100, 0);
            endPos = new Vector3(-Screen.width / 2 + 30, -BackgroundHeightAdaption.CameraHeight + 100, 0);
        }

        transform.position = startPos;

        StartDown();

    }

    public override void OnBombed()
    {
        if (isDead || !canHurt) return;

        // Pending leg starts are cancelled so that a queued Invoke cannot restart movement during
        // the stun.
        CancelInvoke("StartUp");
        CancelInvoke("StartDown");

        health--;
        UpdateHealthSpr();
        if (health <= 0)
        {
            Dead();
        }
        else
        {
            canHurt = false;
            yunObj.SetActive(true);
            Invoke("CanHurt", 3.0f);
            try
            {
                // Tweens carry the GameObject's name, so this stops only this boss's movement. Any
                // exception here is ignored.
                iTween.StopByName(this.gameObject.name);
            }
            catch
            {

            }
        }
    }
    void CanHurt()
    {
        canHurt = true;
        yunObj.SetActive(false);
        StartDown();
    }

    //FireProc

    protected override void FireProc()
    {
        // The bullet is spawned at the boss's position, and Fire then aims it at the shoot point.
        BullBullet bullet = PoolManager.Pools["BulletPool"].Spawn(bulletPrefab.transform, transform.position, Quaternion.identity).GetComponent<BullBullet>();
        PreFire();
        bullet.Fire();
    }

    void StartDown()
    {
        if (isDead)
            return;
        // The tween runs by speed rather than time, so each leg's duration depends on the distance
        // left to travel.
        iTween.MoveTo(this.gameObject,
                    iTween.Hash("position", endPos,
                                "easetype", "linear",
                                "speed", speed, "oncomplete", "StartUp",
                                "name", this.gameObject.name));
    }

    void StartUp()
    {
        if (isDead)
            return;
        iTween.MoveTo(this.gameObject,
                    iTween.Hash("position", startPos,
                                "easetype", "linear",
                                "speed", speed, "oncomplete", "StartDown",
                                "name", this.gameObject.name));
    }

}
