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
        Dictionary<string, object> catalogue = (Dictionary<string, object>)MiniJSON.Json.Deserialize(((TextAsset)Resources.Load("catalogue")).text);
        HttpClient.authServerAddress = HttpClient.gameServerAddress =
            new ServerAddress((string)catalogue["serverIp"], Convert.ToInt32(catalogue["serverPort"]));
        LogFactory.Init();
        Child(null, "HeartBeat").AddComponent<HeartBeat>();
        Child(null, "LogUploader").AddComponent<LogUploader>();

        Label(top.transform, "TaskButton", "Task").gameObject.SetActive(false);
        main.dailyLoginRedPoint = Label(top.transform, "DailyLoginRedPoint", "!").gameObject;
        main.dailyLoginRedPoint.SetActive(false);

        NetLoading loading = Child(main.transform, "NetLoading").AddComponent<NetLoading>();
        loading.array = new NetLoadingBall[6];
        for (int i = 0; i < loading.array.Length; i++)
        {
            loading.array[i] = Child(loading.transform, "Ball" + i).AddComponent<NetLoadingBall>();
            loading.array[i].transform.localPosition = new Vector3(-50 + 20 * i, 0, 0);
        }
        Label(loading.transform, "Tip", "Connecting...");
        Button(loading.transform, "CloseButton", loading.Close);
    }
}
