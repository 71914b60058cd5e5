using UnityEngine;

/// <summary>
/// The main menu's modules, in the order of MainSceneScript.modules.
/// </summary>
public enum Module
{
    Main,
    Buy,
    WeekRankReward,
    Setting,
    Tutorial
}

/// <summary>
/// The main scene's controller on "UIRoot/Camera/Panel": it owns the menu modules and shows one at
/// a time; the main module is open when the scene starts.
/// </summary>
public class MainSceneScript : MonoBehaviour
{
    /// <summary>
    /// One module for each Module value, by index; null where the scene has none.
    /// </summary>
    public BaseModuleScript[] modules = new BaseModuleScript[5];
    private Module openedModule = Module.Main;

    /// <summary>
    /// Reads the rankings whose reward is due and shows the rank reward module, once a run; else
    /// a player who has not done the guide is offered the tutorial, once a run, over the main
    /// module; hears the heartbeat.
    /// </summary>
    void Start()
    {
        Messenger<int>.AddListener("OnHeartBeatSuccess", OnHeartBeatSuccess);
        Messenger.AddListener("ShowDailyLoginRedPoint", ShowDailyLoginRedPoint);
        Messenger.AddListener("CloseDailyLoginRedPoint", CloseDailyLoginRedPoint);
        Player player = Player.Instance;
        PlayerRankInfos rankInfos = player.GetPlayerDao().QueryRank(player);
        ScoreRankInfoMgr.playerRankInfos = rankInfos;
        if (!ScoreRankInfoMgr.isShowed && (rankInfos.PlayerFriendList.Count > 0 || rankInfos.SportFriendList.Count > 0))
            OpenModule(Module.WeekRankReward, null);
        else if (!TutorialModuleScript.Opened && !player.GuideDone && modules[(int)Module.Tutorial] != null)
            modules[(int)Module.Tutorial].Open();
    }

    /// <summary>
    /// Closes the module that is open and opens the one asked for.
    /// </summary>
    public void OpenModule(Module module, object param)
    {
        BaseModuleScript target = modules[(int)module];
        if (target == null)
        {
            Debugger.LogError("No module " + module + " in the scene");
            return;
        }
        BaseModuleScript opened = modules[(int)openedModule];
        if (opened != null && opened != target)
            opened.Close();
        openedModule = module;
        target.Open();
    }

    public void CloseWeekRankRewardModule()
    {
        OpenModule(Module.Main, null);
    }

    /// <summary>
    /// The red point on the daily login button: shown while the day's reward waits (heartbeat).
    /// </summary>
    public GameObject dailyLoginRedPoint;

    void OnDestroy()
    {
        Messenger<int>.RemoveListener("OnHeartBeatSuccess", OnHeartBeatSuccess);
        Messenger.RemoveListener("ShowDailyLoginRedPoint", ShowDailyLoginRedPoint);
        Messenger.RemoveListener("CloseDailyLoginRedPoint", CloseDailyLoginRedPoint);
    }

    /// <summary>
    /// The heartbeat's mail count, which MailAmountScript shows.
    /// </summary>
    private void OnHeartBeatSuccess(int mailAmount)
    {
        Player.Instance.mailCount = mailAmount;
        Player.Instance.updateMailCount = true;
    }

    private void ShowDailyLoginRedPoint()
    {
        dailyLoginRedPoint.SetActive(true);
    }

    private void CloseDailyLoginRedPoint()
    {
        dailyLoginRedPoint.SetActive(false);
    }
}
