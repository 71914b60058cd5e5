/*
 * Keeps one TCP connection to a server, sends length-prefixed messages and reads replies on a
 * background thread. Connect opens the socket and NewThread starts Receive, which issues one
 * BeginReceive at a time and blocks on recManualEvent until ReceiveCallback finishes. The callback
 * joins leftover bytes with the new read, splits out complete frames and hands each decoded frame
 * to NetworkCommunicationMgr. Frames with a positive seq go to the reply table and all others go
 * to the push queues. The rest buffer carries a cut-off frame between callbacks and is cleared on
 * each Connect.
 */
using System.Collections.Generic;
using System;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.IO;
using Object = UnityEngine.Object;
using Time = UnityEngine.Time;

public class NetworkCommunication
{
	private Socket socket;
	private Thread thread;
	private string ip;
	private int port;
	private bool stopThread;
	private SERVER server;
	
	/// <summary>
	/// Timeouts are in milliseconds: 5 seconds to send, 2 minutes to receive.
	/// </summary>
	private int sendTimeout = 5000;
	private int receiveTimeout = 120000;
	
	/// <summary>
	/// Receive waits on this event after each BeginReceive. ReceiveCallback sets it in finally, and
	/// StopThread sets it so the loop can see stopThread and exit.
	/// </summary>
	private ManualResetEvent recManualEvent = new ManualResetEvent(false);
	private ManualResetEvent sendManualEvent =new ManualResetEvent(false);
	/// <summary>
	/// Each read takes at most 20480 bytes; longer data arrives over several callbacks and is
	/// joined through rest.
	/// </summary>
	private int BUFF_SIZE = 1024*20;
	private bool sendSucc = true;
	/// <summary>The start of a frame that the last read cut off, read again before the next.</summary>
	private byte[] rest = new byte[0];
	
	public NetworkCommunication(SERVER server)
	{
		this.server = server;
	}
	
	public bool IsConnect()
	{
		if(socket == null)
		{
			return false;
		}
		return socket.Connected;
	}
	
	/// <summary>
	/// A live earlier thread is signalled to stop before a new one is created, so only one Receive
	/// loop runs for this connection.
	/// </summary>
	public void NewThread()
	{
		if(thread != null)
		{
			if(thread.IsAlive)
			{
				StopThread();
				thread.Abort();
			}
		}
		stopThread = false;
		thread = new Thread(()=>{
			Receive();
		});
		thread.IsBackground = true;
		// Each thread is named after its server value so threads can be told apart.
		thread.Name = server.ToString();
		thread.Start();
	}
	
	public void StopThread()
	{
		if(thread != null)
		{
			stopThread = true;
			recManualEvent.Set();
		}
	}
	
	public void CloseConnect()
	{
		if(socket != null)
		{
			if(socket.Connected)
			{
				socket.Close();
			}
		}
	}
	
	public void CloseConnectAndThread()
	{
		StopThread();
		CloseConnect();
	}
	
	public void ConnectAndStartThread(string ip, int port)
	{
		Connect(ip, port);
		NewThread();
	}
	
	public void ReConnect()
	{
		Connect(this.ip, this.port);
	}
	
	public void ReConnectAndStartThread()
	{
		ReConnect();
		NewThread();
	}
	
	/// <summary>
	/// The old socket is closed (shut down first if connected) and replaced; ip and port are kept
	/// so ReConnect and Send can reconnect to the same endpoint.
	/// </summary>
	public void Connect(string ip, int port)
	{
		try
		{
			if(socket != null)
			{
				if(socket.Connected)
				{
					socket.Shutdown(SocketShutdown.Both);
				}
				socket.Close();
			}
			// The carried-over bytes belong to the old stream and would corrupt the first frame on
			// the new socket.
			rest = new byte[0];
			socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, sendTimeout);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeout);
			this.ip = ip;
			this.port = port;
			socket.Connect(ip, port);
		}
		catch(Exception e)
		{
			Debugger.Log("connect has exception: "+e.Message);
			// Any failure is reported to callers as a ResponseException with code -1.
			throw new ResponseException(-1, ip+":"+port+", 网络不给力，请检查网络连接。");
		}
	}
	
	/// <summary>
	///  消息包的长度为：2（数据长度。 不包括自身这两位）+X
	/// </summary>
	public void Send(byte[] data)
	{
		try
		{
			sendManualEvent.Reset();
			// A dropped socket is reopened to the saved endpoint with a fresh receive thread
			// before sending.
			if(!socket.Connected)
			{
				CloseConnect();
				StopThread();
				ConnectAndStartThread(this.ip, this.port);
			}
			//加入2位来表示长度
			short length = (short)data.Length;
			byte[] lengthBytes = BitConverter.GetBytes(length);
			// BitConverter uses machine byte order, so the bytes are reversed to put the high byte
			// first. For example, 300 bytes of data give the prefix 0x01 0x2C.
			Array.Reverse(lengthBytes);
			byte[] newBytes = new byte[lengthBytes.Length+data.Length];
			Array.Copy(lengthBytes,0,newBytes,0,lengthBytes.Length);
			Array.Copy(data, 0, newBytes, lengthBytes.Length, data.Length);
			socket.Send(newBytes);
		}
		catch(Exception e)
		{
			UnityEngine.Debug.Log(server+" send has exception: "+ e.Message+", "+ e.StackTrace);
			throw new ResponseException(-2, ip+":"+port+", 网络不给力，发送数据失败。");
		}
	}
	
	private void SendCallback(IAsyncResult result)
	{
		Socket socket = (Socket)result.AsyncState;
		try
		{
			int bytesSent = socket.EndSend(result);
		}
		catch(Exception)
		{
			sendSucc = false;
		}
		finally
		{
			sendManualEvent.Set();
		}
	}
	
	/// <summary>
	/// Runs on the background thread. Each pass starts one receive with a new buffer and waits
	/// until the callback releases it.
	/// </summary>
	public void Receive()
	{	
		while(!stopThread)
		{
			try
			{
				recManualEvent.Reset();
				byte[] recBuff = new byte[BUFF_SIZE];
				DataWrap dataWrap = new DataWrap(socket, recBuff);
				socket.BeginReceive(recBuff,0, recBuff.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), dataWrap);
				recManualEvent.WaitOne();
			}
			catch(Exception e)
			{
				UnityEngine.Debug.Log(server+" receive has exception: "+e.Message);
				throw new ResponseException(-3, ip+":"+port+", 网络不给力，接收数据失败。");
			}
		}
	}
	
	private void ReceiveCallback(IAsyncResult result)
	{
		try
		{
			DataWrap dataWrap = (DataWrap)result.AsyncState;
			if(!dataWrap.Socket.Connected)
			{
				return;
			}
			int bytesRead = dataWrap.Socket.EndReceive(result);
			if(bytesRead>0)
			{
				//根据读取的长度读取出新表byte[]
				byte[] recData = new byte[rest.Length+bytesRead];
				byte[] data = dataWrap.Data;
				Array.Copy(rest, recData, rest.Length);
				Array.Copy(data, 0, recData, rest.Length, bytesRead);
				bytesRead = recData.Length;
				
				int index = 0;
				List<byte[]> bytesList = new List<byte[]>();
				while(true)
				{
					//确保数据长度小于int16都可以读取
					byte[] lengthBytes = new byte[2];
					// from is where the payload starts. Once fewer than one payload byte remains
					// after a header, parsing stops and those bytes are kept in rest.
					int from = index+2;
					if(from >= bytesRead)
					{
						//检查到末端了也结束
						break;
					}
					//发送数据之前先加入2位数据长度。来确定数据长度
					Array.Copy(recData, index, lengthBytes, 0, 2);
					Array.Reverse(lengthBytes);
					short length = BitConverter.ToInt16(lengthBytes, 0);
					// A frame cut off at the end of this read is kept for the next read; one with a
					// zero or negative length is dropped with the rest of this read.
					if(length > 0 && length <= bytesRead - from)
					{
						byte[] frame = new byte[length];
						Array.Copy(recData, from, frame, 0, length);
						bytesList.Add(frame);
						index = from+length; 
					}
					else
					{
						// Example: with recData 00 03 a b c 00 05 x, the first frame is abc and
						// index becomes 5. The next length, 5, exceeds the one byte left, so index
						// stays 5 and rest keeps 00 05 x.
						index = length > 0 ? index : bytesRead;
						break;
					}
				}
				rest = new byte[bytesRead-index];
				Array.Copy(recData, index, rest, 0, rest.Length);
				foreach(byte[] frame in bytesList)
				{
					// Each frame is decoded as a ResponseMsg. A positive seq marks a reply that a
					// caller waits for by seq. Any other seq is a server push that is queued by
					// cmd.
					ResponseMsgProto.ResponseMsg response = ProtobufUtility.DeserializeProtobuf<ResponseMsgProto.ResponseMsg>(frame);
					DataPackage dataPackage = new DataPackage(response.cmd, response.ret, frame, string.Empty, response.seq);
					if(dataPackage.seq > 0)
					{
						NetworkCommunicationMgr.INSTANCE.PutReceiveData(dataPackage);
					}
					else
					{
						NetworkCommunicationMgr.INSTANCE.PutServerPushData(dataPackage);
					}
				}
			}
			else
			{
				// A read of zero bytes means the peer closed the connection, so the socket is
				// closed and the receive loop is stopped.
				UnityEngine.Debug.Log(ip+":"+port+" Close connection");
				CloseConnectAndThread();
			}
		}
		catch(Exception e)
		{
			Debugger.Log("ReceiveCallback has exception: "+ e.Message+", "+ e.StackTrace);
			CloseConnectAndThread();
		}
		finally
		{
			// This runs in every case, so the waiting Receive loop always wakes, including after a
			// return or an exception.
			recManualEvent.Set();
		}
	}
}

/// <summary>
/// Carries the socket and buffer of one BeginReceive to its callback, so the callback reads the
/// socket that started the receive.
/// </summary>
public class DataWrap
{
	private Socket socket;
	private byte[] data;
	
	public DataWrap(Socket socket, byte[] data)
	{
		this.socket = socket;
		this.data = data;
	}
	
	public Socket Socket
	{
		get
		{
			return socket;
		}
	}
	
	public byte[] Data
	{
		get
		{
			return data;
		}
	}
}
