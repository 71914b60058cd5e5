// The network's part of the main scene: the servers' addresses from the catalogue, the log file,
// the heartbeat and the log upload (kept across scenes), the task button and the daily-login red
// point the heartbeat shows, and the net loading spinner with its close button.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void MainSceneNetwork(MainSceneScript main, GameObject top)
    {
        // Read here, not through ResourcesMgr, whose catalogue is read once the scene has awoken.
        Dictionary<string, object> catalogue = (Dictionary<string, object>)MiniJSON.Json.Deserialize(((TextAsset)Resources.Load("catalogue")).text);
        HttpClient.authServerAddress = HttpClient.gameServerAddress =
            new ServerAddress((string)catalogue["serverIp"], Convert.ToInt32(catalogue["serverPort"]));
        LogFactory.Init();
        Child(null, "HeartBeat").AddComponent<HeartBeat>();
        Child(null, "LogUploader").AddComponent<LogUploader>();

        Label(top.transform, "TaskButton", "Task").gameObject.SetActive(false);
        main.dailyLoginRedPoint = Label(top.transform, "DailyLoginRedPoint", "!").gameObject;
        main.dailyLoginRedPoint.SetActive(false);

        Spinner(main.transform);
    }
}
