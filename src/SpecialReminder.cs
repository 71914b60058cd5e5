using UnityEngine;

/// <summary>
/// The ring wave's warning: the sprite the "SpecialReminder" broadcast names shows for a while,
/// as BossReminder shows the boss's.
/// </summary>
public class SpecialReminder : MonoBehaviour
{
    public UISprite reminderSpr;
    public float showTime = 3f;

    void Start()
    {
        DisActive();
        Messenger<string>.AddListener("SpecialReminder", ShowSpecialReminder);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("SpecialReminder", ShowSpecialReminder);
    }

    void ShowSpecialReminder(string spr)
    {
        reminderSpr.spriteName = spr;
        reminderSpr.gameObject.SetActive(true);
        Invoke("DisActive", showTime);
    }

    void DisActive()
    {
        reminderSpr.gameObject.SetActive(false);
    }
}
