/// <summary>
/// A shop tab's look: chosen (the tab whose goods are listed) or not.
/// </summary>
public enum TitleButtonStatus
{
    Choice,
    Unchoice
}
