/*
 * Keeps one UdpCli connection to a server whose address, port and on/off switch come from
 * NetworkConfig, and records status text for other code to poll. Construction reads the config,
 * connects and starts a heartbeat timer. When sockets are disabled, every public method returns at
 * once. Received messages are split on "##", and each one updates strInfo and sets touchEnable.
 */
using AsyncTcpFramework;
using AsyncUdpFramework;
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// UDP客户端，负责与服务器通信及发送心跳
/// </summary>
public class UDPClient
{
    NetworkStream m_nsStream;
    StreamReader m_srReader;
    StreamWriter m_swWriter;
    Thread m_Thread;
    Thread m_receThread;

    /// <summary>
    /// These defaults are replaced in InitNetwork, which runs first in the constructor.
    /// </summary>
    string m_serverIP = "192.168.1.13";
    int m_serverPort = 15730;
    string m_strHeatBeat = "#00#";
    System.Threading.Timer m_tmrCount;
    bool socketEnable;

    NetworkConfig netConfig;

    //udp 
    UdpCli udpClient;
    public string strInfo;
    public bool touchEnable;

    public static UDPClient instance;

    /// <summary>
    /// The order matters: InitSocket and BeginTime both check socketEnable, which InitNetwork sets.
    /// </summary>
    public UDPClient() {
        InitNetwork();
        InitSocket();
        BeginTime();
    }

    /// <summary>
    /// Creates the client on the first call, and since the constructor already connects, that first
    /// call starts network activity.
    /// </summary>
    public static UDPClient GetInstance() {
        if (UDPClient.instance == null) {
            UDPClient.instance = new UDPClient();
        }
        return UDPClient.instance;
    }

    private void InitNetwork() {
        netConfig = NetworkConfig.GetInstance();
        socketEnable = netConfig.GetSocketEnable();
        m_serverIP = netConfig.GetIp();
        m_serverPort = netConfig.GetPort();
    }

    private void InitSocket() {
        if (socketEnable == false)
            return;
        //重连前关闭旧的客户端
        if (udpClient != null)
            udpClient.Close();
        // Text uses ASCII, and received files are saved under the root of drive C. UdpCli joins
        // this path directly to the file name, so the trailing separator is required.
        udpClient = new UdpCli(new Coder(Coder.EncodingMothord.ASCII), "C:\\");
        //初始化事件
        udpClient.Resovlver = new DatagramResolver("##");
        udpClient.ReceivedDatagram += new NetEvent(RecvData);
        udpClient.DisConnectedServer += new NetEvent(ClientClose);
        udpClient.ConnectedServer += new NetEvent(ClientConn);
        // An IP string that IPAddress.Parse rejects throws here, out of the constructor or out of
        // whichever call triggered a reconnect.
        udpClient.Connect(m_serverIP, m_serverPort);
    }

    public void BeginTime() {
        if (socketEnable == false)
            return;
        // The first heartbeat comes after 2000 ms and then every 8000 ms. The callbacks run on
        // thread-pool threads.
        m_tmrCount = new System.Threading.Timer(new TimerCallback(TimeCall), null, 2000, 8000);
    }

    public void CloseTime() {
        if (socketEnable == false)
            return;
        if (m_tmrCount == null)
            return;
        // Disposing stops further ticks, but the field still holds the disposed timer until
        // BeginTime creates a new one.
        m_tmrCount.Dispose();
    }

    public void SendMessage(Byte[] _byteArray) {
        if (socketEnable == false)
            return;
        try {
            this.udpClient.SendByte(_byteArray);
        } catch (System.IO.IOException) {
            // An IOException from sending triggers a full reconnect: the old client is closed and
            // a new one is created and connected. The message itself is not sent again.
            InitSocket();
        }
    }

    public void SendMessage(string m_str) {
        if (socketEnable == false)
            return;
        try {
            this.udpClient.SendText(m_str);
        } catch (System.IO.IOException) {
            InitSocket();
        }
    }

    public void Close() {
        if (socketEnable == false)
            return;
        CloseTime();
        this.udpClient.Close();
    }

    private void TimeCall(object state) {
        // Each tick sends on a new thread, so a slow send or reconnect never holds up the timer
        // callback.
        Thread th = new Thread(DelegateSendHeartBeat);
        th.Start();
    }

    #region 刷新心跳
    private void DelegateSendHeartBeat() {
        try {
            // The heartbeat is the resolver's end tag alone. Any exception, including the
            // ApplicationException thrown when not connected, rebuilds the connection, so the
            // heartbeat also reconnects automatically every 8 seconds.
            this.udpClient.SendText(this.udpClient.Resovlver.EndTag);
        } catch (System.Exception) {
            InitSocket();
        }
    }
    #endregion

    #region 服务器端
    private void ClientConn(object sender, NetEventArgs e) {
        if (e.Client.TypeOfConnect == Session.ConnectType.Connect)
            strInfo = string.Format("A Client Session:{0}  Connect Success.", e.Client.ID);
        else
            strInfo = string.Format("A Client Session:{0}  Connect Failure.", e.Client.ID);
    }

    private void ClientClose(object sender, NetEventArgs e) {
        if (e.Client.TypeOfExit == Session.ExitType.ExceptionExit)
            strInfo = string.Format("A Client Session:{0} Exception Closed.", e.Client.ID);
        else
            strInfo = string.Format("A Client Session:{0} Normal Closed.", e.Client.ID);
    }

    private void RecvData(object sender, NetEventArgs e) {
        // Runs on the socket's callback thread once per resolved message, and only the last
        // message remains in strInfo.
        strInfo = string.Format("recv data:{0} from:{1}.", e.Client.Datagram, e.Client);
        touchEnable = true;
    }
    #endregion
}
