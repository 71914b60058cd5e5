/**
 * HTTP协议类
 * 其他协议可以实现Protocol接口
 * **/
using System;
using System.Net.Sockets;
using MiniJSON;

/// <summary>
/// A plain TCP socket transport behind the Protocol interface, with 10-second send and receive
/// timeouts applied at each Connect.
/// </summary>
public class HTTPProtocol : Protocol
{
    
    private string ip;
    private int port;
    private Socket socket;
    private int receiveTimeout = 10000; // 单位毫秒，10 second
    private int sendTimeout = 10000; // 单位毫秒，10 second

    public HTTPProtocol() {

    }

    //2^10=1024,2^11=2048
    private static int BUFF_SIZE = 1024*2;

    public void Connect(String ip, int port) {
        this.ip = ip;
        this.port = port;
        // Any earlier socket is closed first, so reconnecting never keeps two connections open.
        if (socket != null) {
            socket.Close();
        }
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, sendTimeout);
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeout);
        socket.Connect(ip, port);
        
        
    }

    public void ReConnect() {
        this.Connect(ip, port);
    }
    
    public void Send(byte[] buff) {
        // Reconnects to the last address given to Connect before sending.
        if (!socket.Connected) {
            ReConnect();
        }
        socket.Send(buff);

    }
    
    public byte[] Receive() {
        byte[] buff = new byte[BUFF_SIZE];
        // One read of at most 2048 bytes; it returns an empty array once the peer closes, and
        // longer messages need further calls.
        int len = socket.Receive(buff);
        byte[] data = new byte[len];
        for (int i = 0; i < len; i++) {
            data[i] = buff[i];
        }
        return data;

    }

    public string GetIP() {
        return this.ip;
    }

    public int GetPort() {
        return this.port;
    }

    public void Close() {
        socket.Close();
    }

    public bool Connected() {
        return this.socket.Connected;
    }


}
