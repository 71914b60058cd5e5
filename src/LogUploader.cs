/*
 * Uploads the shared log file in batches from one persistent component. Five seconds after start,
 * and again after each attempt, Upload sends up to the first 300 lines with the LOGNEW command,
 * once the player has an Id and the file exists. On success it rereads the file and keeps only the
 * lines past those sent, and every outcome schedules the next attempt.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class LogUploader : MonoBehaviour
{
    private static bool isStarted = false;

    private void Start()
    {
        // The static flag lets only the first instance run; copies created in later scenes destroy
        // themselves.
        if (!isStarted)
        {
            DontDestroyOnLoad(gameObject);
            isStarted = true;
            StartCoroutine(Schedule());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator Schedule()
    {
        yield return new WaitForSeconds(5f);
        Upload();
    }

    public void Upload() {
        if (Player.Instance.Id != null && File.Exists(LogFactory.logPath))
        {
            string[] dataArry = File.ReadAllLines( LogFactory.logPath );
            if ( dataArry.Length == 0 ) {
                StartCoroutine( Schedule() );
                return ;
            }
            string data = string.Empty;
            int index = 0;
            for (int i = 0; i < dataArry.Length && i < 300; i++){
                Debugger.Log(dataArry[i]);
                data += dataArry[i];
                data += "\n";
                index = i;
            }
            Map<object, object> map = new Map<object, object>();
            map.Put("log", data);
            CommandExecutor.Execute(CommandConstants.LOGNEW,
                                    map,
                                    delegate(int seq)
                                    {
                                        dataArry = File.ReadAllLines(LogFactory.logPath);
                                        if (index < dataArry.Length - 1)
                                        {
                                            string[] newDataArry = new string[dataArry.Length - index - 1];
                                            Array.Copy(dataArry, index + 1, newDataArry, 0, newDataArry.Length);
                                            File.WriteAllLines(LogFactory.logPath, newDataArry);
                                        }
                                        else
                                        {
                                            File.WriteAllText( LogFactory.logPath, string.Empty );
                                        }
                                        StartCoroutine(Schedule());
                                    },
                                    delegate(int seq)
                                    {
                                        StartCoroutine(Schedule());
                                    },
                                    delegate(int seq)
                                    {
                                        StartCoroutine(Schedule());
                                    });
        }
        else
        {
            StartCoroutine(Schedule());
        }
    }
}
