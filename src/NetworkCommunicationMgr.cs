/*
 * Holds one NetworkCommunication per SERVER value and passes received packages from socket threads
 * to waiting callers. Replies are stored by seq and pushes are queued by cmd. Each table is
 * guarded by locking on itself, and Monitor.PulseAll wakes the waiters. The Get methods wait
 * inside the lock with Monitor.Wait, which releases the lock while waiting, until their package
 * arrives or their time runs out. Each package is removed when it is handed out, so it is returned
 * once.
 */
using System;
using System.Collections.Generic;
using System.Threading;

public class NetworkCommunicationMgr
{
    /// <summary>
    /// Filled in the constructor with every SERVER value, so lookups for any defined value succeed.
    /// </summary>
    private Dictionary<SERVER, NetworkCommunication> dict = new Dictionary<SERVER, NetworkCommunication>();
    /// <summary>
    /// Replies by seq. Guarded by locking on this dictionary and pulsed when a reply arrives.
    /// </summary>
    public Dictionary<int, DataPackage> receiveDataDic = new Dictionary<int, DataPackage>();
    /// <summary>
    /// Server pushes, one FIFO queue per cmd. Guarded by locking on this dictionary.
    /// </summary>
    public Dictionary<string, Queue<DataPackage>> serverPushDatadic = new Dictionary<string, Queue<DataPackage>>();
    
    private NetworkCommunicationMgr()
    {
        foreach(SERVER server in Enum.GetValues(typeof(SERVER)))
        {
            dict.Add(server, new NetworkCommunication(server));
        }
    }
    
    /// <summary>
    /// Created by the static initializer, so the connection objects exist before first use.
    /// </summary>
    public static NetworkCommunicationMgr INSTANCE = new NetworkCommunicationMgr();
    
    public NetworkCommunication GetNetworkCommunication(SERVER server)
    {
        return dict[server];
    }
    
    public void PutReceiveData(DataPackage dataPackage)
    {
        lock(receiveDataDic)
        {
            if(dataPackage.seq > 0)
            {
                // Dictionary.Add throws when an earlier package with the same seq has not been
                // taken yet. In ReceiveCallback that exception closes the connection.
                receiveDataDic.Add(dataPackage.seq, dataPackage);
                // Wakes every waiter; each one checks again for its own seq and waits again if it
                // is not there.
                Monitor.PulseAll(receiveDataDic);
            }
        }
    }
    
    public void PutServerPushData(DataPackage dataPackage)
    {
        lock(serverPushDatadic)
        {
            Queue<DataPackage> queue = null;
            if(serverPushDatadic.ContainsKey(dataPackage.cmd))
            {
                queue = serverPushDatadic[dataPackage.cmd];
            }
            else
            {
                queue = new Queue<DataPackage>();
                serverPushDatadic.Add(dataPackage.cmd, queue);
            }
            queue.Enqueue(dataPackage);
            Monitor.PulseAll(serverPushDatadic);
        }
    }
    
    /// <summary>
    /// Waits up to milliseconds for the reply with this seq. Example: with 3000 ms and 1200 ms
    /// already passed, the next wait lasts 1800 ms. Returns null when time runs out, and otherwise
    /// removes the reply from the table.
    /// </summary>
    public DataPackage GetDataPackage(int seq, int milliseconds)
    {
        lock(receiveDataDic)
        {
            DateTime beginTime = DateTime.Now;
            while(!receiveDataDic.ContainsKey(seq))
            {
                DateTime now = DateTime.Now;
                TimeSpan ts = now - beginTime;
                int passTime = (int)ts.TotalMilliseconds;
                if (passTime >= milliseconds)
                {
                    // The reply may have arrived just as the time ran out, so it is checked again
                    // before returning null.
                    if (receiveDataDic.ContainsKey(seq))
                    {
                        break;
                    }
                    return null;
                }
                int remainTime = milliseconds - passTime;
                Monitor.Wait(receiveDataDic,remainTime);
            }
            DataPackage dataPackage = null;
            if(receiveDataDic.ContainsKey(seq))
            {
                dataPackage = receiveDataDic[seq];
                receiveDataDic.Remove(seq);
            }
            return dataPackage;
        }
    }
    
    /// <summary>
    /// First waits for a queue for cmd to exist, then passes the time that is left to DequeueBlock,
    /// all under one lock on serverPushDatadic.
    /// </summary>
    public DataPackage GetServerPushDataPackage(string cmd, int milliseconds)
    {
        lock(serverPushDatadic)
        {
            DateTime beginTime = DateTime.Now;
            Queue<DataPackage> queue = null;
            if(serverPushDatadic.ContainsKey(cmd))
            {
                queue = serverPushDatadic[cmd];
            }
            while(queue == null)
            {
                if(serverPushDatadic.ContainsKey(cmd))
                {
                    queue = serverPushDatadic[cmd];
                    break;
                }
                else
                {
                    DateTime now = DateTime.Now;
                    TimeSpan ts = now - beginTime;
                    int passTime = (int)ts.TotalMilliseconds;
                    if (passTime >= milliseconds)
                    {
                        return null;
                    }
                    int remainTime = milliseconds - passTime;
                   Monitor.Wait(serverPushDatadic,remainTime);
                }
            }
            if(queue == null)
            {
                return null;
            }
            else
            {
                // This can be zero or negative. DequeueBlock then returns null at once if the
                // queue is empty, and otherwise returns the head.
                int remainTime = milliseconds-(int)((DateTime.Now-beginTime).TotalMilliseconds);
                return DequeueBlock(serverPushDatadic, queue, remainTime);
            }
        }
    }
    
    /// <summary>
    /// Must be called while holding the lock on monitorWaitObj, because Monitor.Wait requires it. A
    /// push for any cmd wakes this waiter, so the loop checks the count again each time.
    /// </summary>
    private DataPackage DequeueBlock(object monitorWaitObj, Queue<DataPackage> queue, int milliseconds)
    {
        DateTime beginTime = DateTime.Now;
        while(queue.Count == 0)
        {
            DateTime now = DateTime.Now;
            TimeSpan ts = now - beginTime;
            int passTime = (int)ts.TotalMilliseconds;
            if (passTime >= milliseconds)
            {
                return null;
            }
            int remainTime = milliseconds - passTime;
            Monitor.Wait(monitorWaitObj,remainTime);
        }
        return queue.Dequeue();
    }
    
    public void RemoveDataPackage(int seq)
    {
        lock(receiveDataDic)
        {
            receiveDataDic.Remove(seq); 
        }
    }
    
    /// <summary>
    /// Stops every receive thread and closes every socket. Stored replies and pushes stay in the
    /// tables.
    /// </summary>
    public void Clear()
    {
        foreach(KeyValuePair<SERVER, NetworkCommunication> kv in dict)
        {
            kv.Value.CloseConnectAndThread();
        }
    }
}

public class DataPackage
{
    public string cmd;
    public byte[] bytes;//原始数据 序列化之后的数据 除了包头
    public int ret;
    /// <summary>
    /// NetworkCommunication always passes an empty string here.
    /// </summary>
    public string retMsg;//提示信息 用于区分结构体里的不同数据表示话的信息
    public int seq;
    
    public DataPackage(string cmd, int ret, byte[] bytes, string retMsg, int seq)
    {
        this.cmd = cmd;
        this.ret = ret;
        this.bytes = bytes;
        this.retMsg = retMsg;
        this.seq = seq;
    }
}
