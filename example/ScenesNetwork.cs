// The network's part of the main scene: the servers' addresses from the catalogue, the log file,
// the heartbeat and the log upload (kept across scenes), the task button and the daily-login red
// point the heartbeat shows, and the net loading spinner with its close button.
using UnityEngine;

public static partial class Scenes
{
    static void MainSceneNetwork(MainSceneScript main, GameObject top)
    {
        HttpClient.authServerAddress = HttpClient.gameServerAddress =
            new ServerAddress(ResourcesMgr.Instance.ServerIp, ResourcesMgr.Instance.ServerPort);
        LogFactory.Init();
        Child(null, "HeartBeat").AddComponent<HeartBeat>();
        Child(null, "LogUploader").AddComponent<LogUploader>();

        Label(top.transform, "TaskButton", "Task").gameObject.SetActive(false);
        main.dailyLoginRedPoint = Label(top.transform, "DailyLoginRedPoint", "!").gameObject;
        main.dailyLoginRedPoint.SetActive(false);

        Spinner(main.transform);
    }
}
