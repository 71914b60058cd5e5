using UnityEngine;

/// <summary>
/// The main menu's buttons that come and go, under "/UIRoot/Camera/Panel/Top": the star button's
/// tip ("StarButton/Tip"), shown while a star-bonus tier can be claimed, and the task button
/// ("TaskButton"), shown while the server offers a task (ShowTaskButton, HideTaskButton), which
/// keeps the task's id (-1 for none) and status.
/// </summary>
public class DynamicButtonMgr : Singleton<DynamicButtonMgr>
{
    private const string TopPath = "/UIRoot/Camera/Panel/Top";
    private bool isStarsEnough;

    void Awake()
    {
        Messenger.AddListener("ShowTaskButton", ShowTaskButton);
        Messenger.AddListener("HideTaskButton", HideTaskButton);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("ShowTaskButton", ShowTaskButton);
        Messenger.RemoveListener("HideTaskButton", HideTaskButton);
    }

    public bool IsStarsEnough
    {
        get { return isStarsEnough; }
        set
        {
            isStarsEnough = value;
            Show("StarButton/Tip", value);
        }
    }

    public int TaskId { get; set; } = -1;

    public int TaskStatus { get; set; }

    private void ShowTaskButton()
    {
        Show("TaskButton", true);
    }

    private void HideTaskButton()
    {
        Show("TaskButton", false);
    }

    /// <summary>
    /// Only the main menu has these buttons; elsewhere the state is kept for when it is back.
    /// </summary>
    private void Show(string path, bool active)
    {
        GameObject top = GameObject.Find(TopPath);
        Transform button = top == null ? null : top.transform.Find(path);
        if (button != null)
            button.gameObject.SetActive(active);
    }
}
