using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs a request on a worker thread while the Load spinner shows. threadProcess does the work
/// (DAO calls, no Unity objects) and counts as succeeded (isSucc) when it returns; Process, called
/// each frame by the owner, then hides the spinner and, on the main thread, runs succProcess, or
/// shows the error's message in dialog and runs dialogCancelProcess when the dialog is dismissed.
/// </summary>
public class NetThreadProcessor
{
    public delegate void ProcessDelegate();

    public Load load;
    public Dialog dialog;
    public ProcessDelegate threadProcess;
    public ProcessDelegate succProcess;
    public ProcessDelegate dialogCancelProcess;
    public volatile bool isSucc;

    private volatile bool isRunning;
    private volatile bool isDone;
    private volatile string errorMessage;

    public void OpenLoadAndStartThread()
    {
        if (isRunning)
            return;
        isRunning = true;
        isSucc = false;
        isDone = false;
        load.Open(1);
        ProcessDelegate work = threadProcess;
        Thread thread = new Thread(delegate()
        {
            try
            {
                work();
                isSucc = true;
            }
            catch (ResponseException e)
            {
                errorMessage = e.Message;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                errorMessage = e.Message;
            }
            isDone = true;
        });
        thread.IsBackground = true;
        thread.Start();
    }

    public void Process()
    {
        if (!isDone)
            return;
        isDone = false;
        isRunning = false;
        load.Close();
        if (isSucc)
        {
            isSucc = false;
            if (succProcess != null)
                succProcess();
        }
        else
        {
            ProcessDelegate cancel = dialogCancelProcess;
            dialog.OpenSingle(errorMessage, delegate
            {
                if (cancel != null)
                    cancel();
            });
        }
    }
}
