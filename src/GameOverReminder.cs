/*
 * Runs the game-over banner animations. ShowOverReminder plays a sound and picks a banner by level
 * type: endless levels get time-bonus sprite "4", and others get the lose banner. Each banner is a
 * chain of iTween moves linked by oncomplete callbacks on this object: it drops in from an anchor,
 * holds, then leaves, with the time bonus exiting right and win/lose going back up. ShowTimeBonus
 * and ShowWinLose can also be reached directly through their own messages. Every tween here
 * ignores time scale, so the tweens run even when Time.timeScale is zero.
 */
using UnityEngine;

public class GameOverReminder : MonoBehaviour
{
    public GameObject eOver;

    public GameObject cOver;

    public Transform leftPos;
    public Transform rightPos;
    public Transform upPos;
    public UISprite winLoseSpr;
    public UISprite timeBonusSpr;
    private bool relife = true;

    public GameObject obj;
	
	
    // Use this for initialization
    void Start()
    {
        SoundMgr.Instance.LoadSound("游戏结束");
        obj.SetActive(false);
        timeBonusSpr.gameObject.SetActive(false);
        winLoseSpr.gameObject.SetActive(false);
        Messenger<bool>.AddListener("ShowOverReminder", ShowOverReminder);
        Messenger<string>.AddListener("ShowTimeBonus", ShowTimeBonus);
        Messenger<bool>.AddListener("ShowWinLose", ShowWinLose);

    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("ShowOverReminder", ShowOverReminder);
        Messenger<string>.RemoveListener("ShowTimeBonus", ShowTimeBonus);
        Messenger<bool>.RemoveListener("ShowWinLose", ShowWinLose);
    }

    void DisActive()
    {
            obj.SetActive(false);
    }

    void ShowOverReminder(bool _relife)
    {
        relife = _relife;
     
      SoundMgr.Instance.PlaySound("游戏结束",false);

        if (LevelMgr.Instance.IsEndlessLevel())
        {
            ShowTimeBonus("4");
        }
        else
        {
            ShowWinLose(false);
        }
        iTween.MoveFrom(leftPos.gameObject, iTween.Hash("position", leftPos.position, "time", 2.3f, "ignoretimescale", true));
    }

    void ShowTimeBonus(string spr)
    {
        timeBonusSpr.gameObject.SetActive(true);
        timeBonusSpr.spriteName = spr;
        // Reset to the local origin first, so MoveFrom animates from leftPos to the centre of the
        // parent; the current position is the end point.
        timeBonusSpr.transform.localPosition = Vector3.zero;
        // oncompletetarget is needed because the tween runs on the sprite's object, while
        // TimeBonusDisplay lives on this component.
        iTween.MoveFrom(timeBonusSpr.gameObject, iTween.Hash("position", leftPos.position, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.5f, "ignoretimescale", true, "oncomplete", "TimeBonusDisplay", "oncompletetarget", this.gameObject));
    }
    void TimeBonusDisplay()
    {
        timeBonusSpr.transform.localPosition = Vector3.zero;
        // A MoveTo onto the sprite's own position acts as a one-second hold before MoveToRight.
        // Total: 0.5 s in, 1.0 s hold, 0.3 s out.
        iTween.MoveTo(timeBonusSpr.gameObject, iTween.Hash("position", timeBonusSpr.transform.position, "easetype", iTween.EaseType.linear, "time", 1.0f, "ignoretimescale", true, "oncomplete", "MoveToRight", "oncompletetarget", this.gameObject));

    }

    void MoveToRight()
    {
        iTween.MoveTo(timeBonusSpr.gameObject, iTween.Hash("position", rightPos.position, "easetype", iTween.EaseType.linear, "time", 0.3f, "ignoretimescale", true));
    }

    void ShowWinLose(bool win)
    {
        winLoseSpr.gameObject.SetActive(true);
        // true selects sprite "1" and false selects "3"; ShowOverReminder always passes false.
        if (win)
        {
            winLoseSpr.spriteName = "1";
        }
        else
        {
            winLoseSpr.spriteName = "3";
        }

        winLoseSpr.transform.localPosition = Vector3.zero;
        // Same in-hold-out chain, but from upPos: 0.5 s in, a 1.2 s hold in WinLoseDisplay, and
        // 0.6 s back up in WinLoseBack.
        iTween.MoveFrom(winLoseSpr.gameObject, iTween.Hash("position", upPos.position, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.5f, "ignoretimescale", true, "oncomplete", "WinLoseDisplay", "oncompletetarget", this.gameObject));
    }
    void WinLoseDisplay()
    {
        winLoseSpr.transform.localPosition = Vector3.zero;
        iTween.MoveTo(winLoseSpr.gameObject, iTween.Hash("position", winLoseSpr.transform.position, "easetype", iTween.EaseType.linear, "time", 1.2f, "ignoretimescale", true, "oncomplete", "WinLoseBack", "oncompletetarget", this.gameObject));
    }
    void WinLoseBack()
    {
        iTween.MoveTo(winLoseSpr.gameObject, iTween.Hash("position", upPos.position, "easetype", iTween.EaseType.linear, "time", 0.6f, "ignoretimescale", true));
    }
}
