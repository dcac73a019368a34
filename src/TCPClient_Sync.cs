/*
 * Singleton blocking TCP client on System.Net.Sockets. The constructor reads IP, port and an
 * enable switch from NetworkConfig, connects synchronously, wraps the NetworkStream in a reader
 * and writer, and starts a timer. SendMessage writes one line and flushes. The timer first fires
 * after 2 s and then every 8 s, writing "#00#" on a new thread. On any failure it closes all
 * streams and connects again. With sockets disabled, the public send, timer and close methods
 * return at once.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// 同步 的客户端程序
/// </summary>
public class TCPClient_Sync
{
	private string m_serverIP = "192.168.1.13";
	private int m_serverPort = 15730;
	private TcpClient m_tcpClient;
	private NetworkStream m_nsStream;
	private StreamReader m_srReader;
	private StreamWriter m_swWriter;
	private Thread m_Thread;
	private Timer m_tmrCount;
	private string m_strHeatBeat = "#00#";
	private bool socketEnable;
	private NetworkConfig netConfig;
	#region 构造函数
	public TCPClient_Sync()
	{
		InitNetwork();
		InitSocket();
		BeginTime();
	}
	private static TCPClient_Sync instance;
	public static TCPClient_Sync GetInstance()
	{
		if (instance == null)
		{
			instance = new TCPClient_Sync();
		}
		return instance;
	}

	#endregion

	#region 初始化网络配置文件
	private void InitNetwork()
	{
		netConfig = NetworkConfig.GetInstance();
		socketEnable = netConfig.GetSocketEnable();
		m_serverIP = netConfig.GetIp();
		m_serverPort = netConfig.GetPort();
	}
	#endregion

	#region 初始化 socket 连接 end
	private void InitSocket()
	{
		if (!socketEnable)
			return;
		try
		{
			m_tcpClient = new TcpClient();
			IPEndPoint ie = new IPEndPoint(IPAddress.Parse(m_serverIP), m_serverPort);
			// Connect blocks. A failure throws SocketException, which is caught below and leaves
			// the streams unset.
			m_tcpClient.Connect(ie);
			if (!m_tcpClient.Connected)
			{
				Debug.Log("Socket  Conntect Error! IP=" + m_serverIP + "     Port=" + m_serverPort);
			}
			// m_tcpClient was just assigned, so the streams are built whenever Connect returned.
			if (m_tcpClient != null)
			{
				Debug.Log("Socket  Conntect success! IP=" + m_serverIP + "     Port=" + m_serverPort);
				m_nsStream = m_tcpClient.GetStream();
				m_srReader = new StreamReader(m_nsStream);
				m_swWriter = new StreamWriter(m_nsStream);
			}
		}
		catch (SocketException e)
		{
			Debug.Log(" Init Socket  exception " + e.ToString());
		}
	}

	public void BeginTime()
	{
		if (!socketEnable)
			return;
		m_tmrCount = new Timer(new TimerCallback(TimeCall), null, 2000, 8000);
	}
	public void CloseTime()
	{
		if (!socketEnable)
			return;
		m_tmrCount.Dispose();
	}
	#endregion
	#region 发送数据 end
	public void SendMessage(string m_str)
	{
		if (!socketEnable)
			return;
		// A disconnected client is closed and the message dropped. Reconnection happens only
		// through the heartbeat's failure path.
		if (!m_tcpClient.Connected)
		{
			m_tcpClient.Close();
			return;
		}
		try
		{
			// WriteLine appends the writer's newline, which ends each message on the wire.
			m_swWriter.WriteLine(m_str);
			m_swWriter.Flush();
		}
		catch (IOException e)
		{
			Debug.Log(e.ToString());
		}
	}
	#endregion
	#region 关闭通信
	public void Close()
	{
		if (!socketEnable)
			return;
		if (m_srReader != null)
		{
			m_srReader.Close();
			m_srReader = null;
		}
		if (m_swWriter != null)
		{
			m_swWriter.Close();
			m_swWriter = null;
		}
		if (m_nsStream != null)
		{
			m_nsStream.Close();
			m_nsStream = null;
		}
		// The client is closed and cleared whether or not it is still connected.
		if (m_tcpClient != null)
		{
			m_tcpClient.Close();
			m_tcpClient = null;
		}
	}
	#endregion

	#region 心跳包
	private void TimeCall(object state)
	{
		var threatBeat= new Thread(new ThreadStart(DelegateSendHeartBeat));
		threatBeat.Start();
	}
	/// <summary>
	/// 发送心跳包
	/// </summary>
	private void DelegateSendHeartBeat() {
		try {
			// If the writer is null after a failed connect, this throws and also takes the
			// reconnect path.
			m_swWriter.WriteLine(m_strHeatBeat);
			m_swWriter.Flush();
		} catch (Exception ex) {
			MonoBehaviour.print(ex.ToString());
			// Close nulls every stream before InitSocket creates new ones, so no old writer is
			// reused.
			Close();
			InitSocket();
		}
	}
	#endregion

}
