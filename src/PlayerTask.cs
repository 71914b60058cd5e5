/*
 * Records one task's id, its progress, whether it was completed and claimed, and when. A new
 * instance starts at progress 0, not complete, with Time at DateTime.MinValue.
 */
using System;

/// <summary>
/// 玩家任务Entity
/// </summary>
public class PlayerTask
{
    /// <summary>
    /// 任务ID
    /// </summary>
    private int taskId;

    /// <summary>
    /// 任务进度
    /// </summary>
    private int progress;

    /// <summary>
    /// 任务是否完成并领取
    /// </summary>
    private bool isComplete;

    /// <summary>
    /// 完成时间
    /// </summary>
    private DateTime time;

    public PlayerTask()
    {

    }

    public int TaskId
    {
        get { return taskId; }
        set { taskId = value; }
    }

    public int Progress
    {
        get { return progress; }
        set { progress = value; }
    }

    /// <summary>
    /// Progress and IsComplete are set independently; nothing here derives one from the other.
    /// </summary>
    public bool IsComplete
    {
        get { return isComplete; }
        set { isComplete = value; }
    }

    public DateTime Time
    {
        get { return time; }
        set { time = value; }
    }
}
