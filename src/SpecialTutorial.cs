/// <summary>
/// The special stage's tutorial: while it runs, the ring run takes its tutorial round.
/// </summary>
public class SpecialTutorial
{
    public static bool IsSpecialTutorial;
}
