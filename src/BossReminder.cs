/*
 * Whenever the ShowBossReminder message fires, plays the warning sound and shows the backdrop for
 * three seconds. Start loads the sound and hides the backdrop before the listener is added.
 */
using UnityEngine;

public class BossReminder : MonoBehaviour
{

    public GameObject backObj;

    // Use this for initialization
    void Start()
    {
        SoundMgr.Instance.LoadSound("警告");
        DisActive();
        Messenger.AddListener("ShowBossReminder", ShowBossReminder);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("ShowBossReminder", ShowBossReminder);
    }

    void ShowBossReminder()
    {
        SoundMgr.Instance.PlaySound("警告", false);

        backObj.SetActive(true);

        // Each trigger schedules its own hide, so an earlier timer can hide a later showing.
        Invoke("DisActive", 3);
    }

    void DisActive()
    {

            backObj.SetActive(false);
    }

   
   
}
