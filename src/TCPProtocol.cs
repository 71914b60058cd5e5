/**
 * TCP协议类
 * 其他协议可以实现Protocol接口
 * **/
using System;
using System.Net.Sockets;
using MiniJSON;
using System.Text;
using System.Linq;

public class TCPProtocol : Protocol
{
    
    private string ip;
    private int port;
    private Socket socket;
    /// <summary>
    /// 300000 ms gives a blocking Receive five minutes, while sends give up after 3 seconds.
    /// </summary>
    private int receiveTimeout = 300000; // 单位毫秒
    private int sendTimeout = 3000; // 单位毫秒

    public TCPProtocol() {

    }

    //2^10=1024,2^11=2048
    private static int BUFF_SIZE = 1024*4;

    public void Connect(String ip, int port) {
        this.ip = ip;
        this.port = port;
        if (socket != null) {
            socket.Close();
        }
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, sendTimeout);
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeout);
        // NoDelay turns off Nagle's algorithm so small frames go out without being held back.
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.NoDelay, true);
        try {
            socket.Connect(ip, port);
        } catch (SocketException) {
            // A connection failure surfaces as ResponseException code -1, including one from the
            // reconnect inside Send.
            throw new ResponseException(-1, "网络不给力，请检查网络连接。");
        }
    }

    public void ReConnect() {
        this.Connect(ip, port);
    }
    
    public void Send(byte[] data) {
        // A progress marker from 1 to 5 that goes into the error text to show how far Send got.
        int currentLine = 1;
        try {
            if (!socket.Connected) {
                currentLine = 2;
                ReConnect();
                currentLine = 3;
            }
            short len = (short)data.Length;
            // Frames the payload with a two-byte length; BitConverter gives host order, so the
            // reversal yields big-endian on little-endian hosts. For example, 300 bytes give 01
            // 2C, making 302 bytes in all. Lengths over 32767 wrap the short, but the two bytes
            // still carry the low 16 bits, so 40000 gives 9C 40.
            byte[] bltArray = BitConverter.GetBytes(len).Reverse().ToArray();
            byte[] allData = new byte[bltArray.Length+data.Length];
            Array.Copy(bltArray, 0, allData, 0, bltArray.Length);
            Array.Copy(data, 0, allData, bltArray.Length, data.Length);

            currentLine = 4;
            // Waits up to 10000 microseconds (10 ms) for the socket to be writable; if it is not,
            // this reconnects and sends once without checking.
            if (socket.Poll(10000, SelectMode.SelectWrite))
            {
                int byteCount = socket.Send(allData);
            }
            else
            {
                ReConnect();
                socket.Send(allData);
            }

            currentLine = 5;
        } catch (SocketException e) {
            throw new ResponseException(-2, socket.Connected + ", "+currentLine+ ", " + e.Message + ", " + e.SocketErrorCode + ", " + e.Source + ", " + e.Source + ": " + this.ip + ", " + this.port + " 网络不给力，发送数据失败。");
        }
    }
    
    public byte[] Receive() {
        byte[] buff = new byte[BUFF_SIZE];
        try {
            // A single read of up to 4096 bytes may hold part of a frame or several frames, so
            // callers must split or join them.
            int recv = socket.Receive(buff);
            if (recv <= 0) {
                // Null means the peer closed the connection; timeouts and other errors become
                // ResponseException code -3.
                return null;
            }
            byte[] data = new byte[recv];
            for (int i = 0; i < recv; i++) {
                data[i] = buff[i];
            }
            return data;
        } catch (Exception) {
            throw new ResponseException(-3, this.ip + "," + this.port + " 网络不给力，接收数据失败。");
        }
    }


    public void Close() {
        socket.Close();
    }

    public bool Connected() {
        // Returns false before the first Connect, when no socket exists yet.
        if (socket != null) {
            return this.socket.Connected;
        } else {
            return false;
        }
    }

    public string GetIP() {
        return this.ip;
    }

    public int GetPort() {
        return this.port;
    }


}
