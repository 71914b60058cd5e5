/// <summary>
/// The kinds of Protocol that ProtocolFactory creates.
/// </summary>
public enum ProtocolCategory
{
    HTTP,
    TCP
}
