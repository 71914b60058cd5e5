/**
 * 协议接口: one connection to a server, as TCPProtocol and HTTPProtocol implement it.
 * **/
public interface Protocol
{
    void Connect(string ip, int port);

    void Send(byte[] data);

    /// <summary>The bytes received in one read; null or empty when the peer closed.</summary>
    byte[] Receive();

    void Close();
}
