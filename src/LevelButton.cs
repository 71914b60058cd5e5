/*
 * Sets up a level-select button's sprites and labels from a stage index, star count and state
 * code. Start finds the child objects once, and SetUp calls it first when needed, so SetUp works
 * even before Unity runs Start. SetUp then chooses the frame and type animations, greys the button
 * out for "lock", and shows how much gold is left to earn from the stage's GoldStage config minus
 * what the player already has.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
    public tk2dSpriteAnimator myAnim;
    public StarShower myStar;
    public int NumStars;
    public tk2dTextMesh textMesh;

    GameObject goldObj;
    tk2dTextMesh goldTextMesh;

    /// <summary>
    /// Set at the end of Start so the child lookups and position changes run only once, whether
    /// Unity or SetUp calls Start first.
    /// </summary>
    bool isInited = false;

    tk2dSpriteAnimator stateAnim;
    tk2dSpriteAnimator typeAnim;

    void Start() {
        if (!isInited) {
            if (myAnim == null) {
                myAnim = this.gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
            } else {
                myAnim.gameObject.transform.localPosition = new Vector3(0, -32, -22f);
            }

            if (textMesh != null) {
                textMesh.gameObject.transform.localPosition = new Vector3(-8f, -10.16f, -30f);
            }
            if (myStar == null) {
                myStar = this.gameObject.GetComponentInChildren<StarShower>();
            }

            goldObj = transform.Find("Gold").gameObject;
            if (goldObj != null) {
                goldTextMesh = goldObj.transform.Find("Label").GetComponent<tk2dTextMesh>();
            }

            if (stateAnim == null) {
                stateAnim = transform.Find("StateAnim").GetComponent<tk2dSpriteAnimator>();
            }
            // The type icon is placed above the button and made visible here; SetUp may hide it
            // again for state 1 or a locked button.
            if (typeAnim == null) {
                typeAnim = transform.Find("TypeAnim").GetComponent<tk2dSpriteAnimator>();
                typeAnim.gameObject.transform.localPosition = new Vector3(0, 32, -21f);
                typeAnim.gameObject.SetActive(true);
            }
            isInited = true;
        }
    }

    public void SetUp(string anim, int num = 0, int index = 0, int state = 0) {
        if (!isInited) {
            Start();
        }
        if (myAnim != null) {
            // A num of zero hides the star-count animation; otherwise a clip named after the
            // number plays, e.g. num 3 plays clip "3".
            if (num == 0) {
                myAnim.gameObject.SetActive(false);
            }
            else {
                myAnim.Play(num.ToString());
            }
        }
        if (myStar != null) {
            myStar.gameObject.SetActive(false);
            textMesh.gameObject.SetActive(true);
        }

        // Codes 1 to 5 choose the frame clip and the type icon; any other value leaves both
        // unchanged, and state 1 hides the icon.
        switch (state) {
            case 1:
                stateAnim.Play("lan");
                typeAnim.gameObject.SetActive(false);
                break;
            case 2:
                stateAnim.Play("lv");
                typeAnim.Play("time");
                break;
            case 3:
                stateAnim.Play("lan");
                typeAnim.Play("gold");
                break;
            case 4:
                stateAnim.Play("hong");
                typeAnim.Play("boss");
                break;
            case 5:
                stateAnim.Play("lan");
                typeAnim.Play("feidie");
                break;
        }

        // Runs after the state switch, so a locked button always shows the "hui" frame with the
        // count, icon and label hidden.
        if (anim == "lock") {
            stateAnim.Play("hui");
            myAnim.gameObject.SetActive(false);
            typeAnim.gameObject.SetActive(false);
            textMesh.gameObject.SetActive(false);
        }


        NumStars = num;

        GoldStage config = ResourcesMgr.Instance.GetGoldStage(index);
        if (config == null) {
            goldObj.SetActive(false);
        }
        else {
            PlayerStage ps = Player.Instance.GetPlayerStage(index);
            int curGold = 0;
            // The gold label moves down for stages the player has a record for and for the next
            // stage after MaxStageId; only stages with a record subtract earned gold.
            if (ps != null||index== Player.Instance.MaxStageId + 1) {
                goldObj.transform.localPosition = new Vector3(3, -55, 0);
                if (ps != null) {
                    curGold = ps.Gold;
                }
                        
            }
            // Clamped at zero: a config of 100 with 40 earned shows 60, and with 120 earned shows
            // 0.
            int realGold = Mathf.Max(config.Gold - curGold, 0);
            
            goldTextMesh.text = realGold.ToString();
            goldTextMesh.Commit();
        }
    }

    /// <summary>
    /// Nothing updates per frame; every display change goes through SetUp.
    /// </summary>
    void Update () {
        
	}
}
