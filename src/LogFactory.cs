using System.IO;
using UnityEngine;

/// <summary>
/// The client's log file: once Init has run, every message the game logs (Debugger, Debug) is
/// added to logPath as one line, and LogUploader sends the file to the server; the uploader's
/// echo of the lines it sends is not added again.
/// </summary>
public class LogFactory
{
    public static string logPath = Application.persistentDataPath + "/log.txt";

    private static readonly object locker = new object();
    private static bool inited;

    public static void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        Application.logMessageReceived += Write;
    }

    private static void Write(string condition, string stackTrace, LogType type)
    {
        if (System.Environment.StackTrace.Contains("LogUploader.Upload")) return;
        // The log is read line by line, so a message of several lines is kept on one.
        string line = (type == LogType.Log ? "" : type + ": ") + condition.Replace("\r", "").Replace("\n", " ");
        lock (locker)
        {
            File.AppendAllText(logPath, line + "\n");
        }
    }
}
