/// <summary>
/// Builds a new Protocol for a category: HTTP gives an HTTPProtocol, TCP and any other value give a
/// TCPProtocol, and the parameterless overload picks TCP. The returned object is not yet connected.
/// </summary>
public class ProtocolFactory
{
    
    public ProtocolFactory() {
    }

	/**
	 * 当用户没有定义协议时，以此方法创建协议时使用"TCP"协议
	 **/
	public static Protocol CreateProtocol() {
	    return ProtocolFactory.CreateProtocol(ProtocolCategory.TCP);
	}
	
    public static Protocol CreateProtocol(ProtocolCategory protocolCategory) {
        Protocol protocol = null;
        switch (protocolCategory) {
            case ProtocolCategory.HTTP:
              protocol = new HTTPProtocol();
              break;
            case ProtocolCategory.TCP:
              protocol = new TCPProtocol();
              break;
            default:
              protocol = new TCPProtocol();
              break;
        }
        return protocol;
    }

}
