/// <summary>
/// Kinds of task; Task.Type holds the number.
/// </summary>
public enum TaskType
{
    Everyday = 1
}

/// <summary>
/// 任务: a task the player completes for a reward.
/// </summary>
public class Task
{
    public int Id { get; set; }
    public int Type { get; set; }
    /// <summary>
    /// Progress needed.
    /// </summary>
    public int Completion { get; set; }
    /// <summary>
    /// Activeness points a daily task gives.
    /// </summary>
    public int Activeness { get; set; }
}
