/*
 * Keeps one TCP connection to a server open and logs through Unity. GetInstance creates a shared
 * instance whose constructor connects and then starts a heartbeat timer. After 2 seconds, and
 * every 8 seconds from then on, the timer sends the line terminator on a new thread. A failed send
 * rebuilds and reconnects the client. Outgoing messages get an "M" prefix and the same terminator
 * so the receiver can split them. Close stops the heartbeat before closing the connection.
 */
using AsyncTcpFramework;
using System;
using System.Net.NetworkInformation;

using System.Threading;
using UnityEngine;
using System.Diagnostics;

public partial class MissionTcpClient
{
    #region TCP Socket
    private string serverIP = "localhost";
    private int serverPort = 34607;
    private System.Threading.Timer m_tmrCount;
    private string strHeatBeat = "#00#";
    public string strInfo;

    private TcpCli tcpClient;
    #endregion


    #region single instance
    public static MissionTcpClient instance = null;
    /// <summary>
    /// When false, every socket and timer method returns at once, so the instance does nothing on
    /// the network.
    /// </summary>
    private bool socketEnable = true;
    public MissionTcpClient()
    {
        // The socket must exist before BeginTime, since each heartbeat uses tcpClient.
        InitNetWork();
        InitSocket();
        
        BeginTime();
    }

    public static MissionTcpClient GetInstance()
    {
        if (instance == null)
        {
            instance = new MissionTcpClient();
        }

        return instance;
    }
    #endregion

    #region Network

    /// <summary>
    /// 启动Socket计时器
    /// </summary>
   private void BeginTime()
    {        
        if (!socketEnable) return;
        // The first tick comes after 2000 ms and later ticks every 8000 ms; callbacks run on
        // thread-pool threads.
        m_tmrCount = new System.Threading.Timer(new TimerCallback(TimeCall), null, 2000, 8*1000);
    }

    public void CloseTime()
    {
        if (!socketEnable) return;
        if (m_tmrCount == null) return;
        m_tmrCount.Dispose();        
    }


    private void TimeCall(object state)
    {       
        System.Threading.Thread sendHeartBeatThread = 
            new System.Threading.Thread(new ThreadStart(DelegateSendHeartBeat));
        sendHeartBeatThread.Start();
    }

    private void DelegateSendHeartBeat()
    {
        try
        {
            // The heartbeat is only the end tag "\r\n" set in InitSocket, which the peer sees as
            // an empty line.
            tcpClient.SendText(tcpClient.Resovlver.EndTag);          
        }
        catch (Exception)
        {
            // Any failure replaces tcpClient with a newly connected instance; the old instance is
            // not closed here.
            InitSocket();           
        }
    }
    #endregion

    #region Socket
    private void InitSocket()
    {
        if (!socketEnable) return;
        // Each call builds a fresh TcpCli and attaches the handlers to it; handlers on the
        // previous instance stay on that instance.
        tcpClient = new TcpCli(new Coder(Coder.EncodingMothord.UTF8), "C:\\");
        tcpClient.Resovlver = new DatagramResolver("\r\n");
        tcpClient.ReceivedDatagram += new NetEvent(RecvData);
        tcpClient.DisConnectedServer += new NetEvent(ClientClose);
        tcpClient.ConnectedServer += new NetEvent(ClientConn);
        tcpClient.Connect(serverIP, serverPort);
    }

    private void ClientConn(object sender, NetEventArgs e)
    {
        if (e.Client.TypeOfConnect == Session.ConnectType.Connect)
        {
            strInfo = string.Format("A Client Session:{0} Connect Success.", e.Client.ID);
        }
        else
        {
            strInfo = string.Format("A Client Session:{0} Connect Failure.", e.Client.ID);
        }
        UnityEngine.Debug.Log("TCP Connect:" + strInfo);
    }

    private void ClientClose(object sender, NetEventArgs e)
    {
        if (e.Client.TypeOfExit == Session.ExitType.ExceptionExit)
        {
            strInfo = string.Format("A Client Session:{0} Exception Closed.", e.Client.ID);
        }
        else
        {
            strInfo = string.Format("A Client Session:{0} Normal Closed.", e.Client.ID);
        }

        UnityEngine.Debug.Log("TCP Close:" + strInfo);
    }
    #endregion

    #region Network

    private void InitNetWork()
    {        
    }

    public void SendMessage(string message)
    {
        if (!socketEnable) return;
        // Only an IOException from sending triggers a reconnect; any other exception reaches the
        // caller.
        try
        {
            //加入特殊字符标识
            string strMessage = "M" + message + tcpClient.Resovlver.EndTag;
            UnityEngine.Debug.Log("Send Message:" + strMessage);            
            tcpClient.SendText(strMessage);

        }
        catch (System.IO.IOException)
        {

            InitSocket();
        }
       
    }


    public void Close()
    {
        if (!socketEnable) return;
        CloseTime();
        tcpClient.Close();
    }
    #endregion
}
