/*
 * Flies a pooled reward object along a three-point iTween path and pays out on arrival. Kind 0
 * moves straight to the shoot point, while positive kinds grow first, then light their effect and
 * fly near the lower-left screen corner. OnEnd plays the coin sound, clears the effects, grants
 * score or broadcasts messages, and returns the object to the BombExp pool.
 */
using UnityEngine;

public class FlyMonster : MonoBehaviour {
    public tk2dSpriteAnimator myAnim;
    public ParticleSystem[] myPars;

    void Start() {
        SoundMgr.Instance.LoadSound("获得金币");

        for (int i = 0; i < myPars.Length; i++)
        { myPars[i].gameObject.SetActive(false); }
    }

    private int myKind;

    public void Init(int kind = 0) {
        myKind = kind;
        myAnim.Play(kind+"");
        if (myKind > 0) {
            transform.localScale = Vector3.one * 0.2f;
            // Move runs only after the scale tween finishes, since iTween calls the oncomplete
            // method by name.
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.25f, "time", 1f, "oncomplete", "Move"));
        }
        else
        {
            Move();
        }
    }

    private void Move() {
        if (myKind > 0)
        {
            try
            { myPars[myKind - 1].gameObject.SetActive(true); }
            catch
            {

            }
        }

        Vector3 initPos = transform.position;
        Vector3[] path = new Vector3[3];
        path[0] = initPos;
        initPos.z += -3f;
        if (myKind > 0)
        {
            path[1] = initPos + Vector3.up * Random.Range(-20f, 20f) + Vector3.right * Random.Range(-50f, 50f);
            // Scales the pixel position below into world units, so the target sits 60 pixels in
            // from the bottom-left corner.
            float h = BackgroundHeightAdaption.CameraHeight * 2 / Screen.height;
            path[2] = new Vector3(-Screen.width / 2f + 60f, -Screen.height / 2f + 60f, 0) * h;
        }
        else
        {
            path[1] = initPos + Vector3.up * Random.Range(-130f, 130f) + Vector3.right * Random.Range(-100f, 100f);
            path[2] = ShootPoint.Instance.transform.position;
        }

        if (myKind > 0)
        {
            // Positive kinds take a fixed 1.3 s, but kind 0 moves at a constant speed, so its
            // travel time grows with distance.
            iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "linear", "time", 1.3f, "oncomplete", "OnEnd"));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "linear", "speed", 1000f, "oncomplete", "OnEnd"));
        }
    }

    public void OnEnd() {
        SoundMgr.Instance.PlaySound("获得金币", false);

        for (int i = 0; i < myPars.Length; i++)
        {
            myPars[i].Stop();
            myPars[i].Clear();
            myPars[i].gameObject.SetActive(false);
        }

        if (myKind > 0)
        {
            if (myKind == 1)
            {
                ScoreMgr.Instance.AddScore(500);
                ShootPoint.Instance.AddSkillTarget(8f);
            }
            else
            {
                // For example, kind 2 gives 125*4 = 500 score and 3*4+6+1 = 19 skill target, and
                // kind 3 gives 1000 and 37.
                ScoreMgr.Instance.AddScore((int)(125 * Mathf.Pow(2,myKind)));
                ShootPoint.Instance.AddSkillTarget(3 * myKind * myKind + 3 * myKind + 1);
            }
        }
        else
        {
            if (LevelConfig.IsGoldStage)
            {
              Messenger.Broadcast("GoldCollected");
            }
        }


        if (LevelMgr.Instance.IsNormalLevel() && myKind>0)
        {
          // The combo value is one more than the kind, so kind 2 broadcasts 3.
          Messenger<int>.Broadcast("OnComboed", myKind + 1);
        }

        this.DespawnSelf();
    }

    public void DespawnSelf() {
        // Despawns only if the BombExp pool still tracks this object, and stops its tweens first.
        if (PoolManager.Pools["BombExp"].IsSpawned(transform))
        {
            iTween.Stop(gameObject);
            PoolManager.Pools["BombExp"].Despawn(transform);
        } 
    }
}
