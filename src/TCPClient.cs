/*
 * Singleton TCP client built on AsyncTcpFramework's TcpCli. The constructor reads IP, port and an
 * enable switch from NetworkConfig, connects, and starts a timer that sends the resolver's end tag
 * as a heartbeat. Outgoing text gets a "U" prefix and the end tag as suffix. Each received
 * datagram loses its last two characters; a three-character code at index 1 then picks a public
 * event, which receives the text from index 5 onward. Send or heartbeat failures rebuild the
 * connection through InitSocket. When the config disables sockets, the send, timer and close
 * methods return at once.
 */
using AsyncTcpFramework;
using System;
using System.Threading;
/// <summary>
/// 异步 的客户端程序
/// </summary>
public class TCPClient
{
	/// <summary>
	/// Defaults only; InitNetwork overwrites both from NetworkConfig before any connection is made.
	/// </summary>
	private string m_serverIP = "192.168.1.13";
	private int m_serverPort = 15730;
	public string strInfo;
	private Timer m_tmrCount;
	private bool socketEnable;
	private NetworkConfig netConfig;
	public bool touchEnable;
	private TcpCli tcpClient;
	/// <summary>
	/// Close sets this to null, so the next GetInstance builds a fresh client, connection and
	/// timer.
	/// </summary>
	public static TCPClient instance;
	#region 构造函数
	public TCPClient()
	{
		InitNetwork();
		InitSocket();
		BeginTime();
	}
	public static TCPClient GetInstance()
	{
		if (instance == null)
		{
			instance = new TCPClient();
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
		// A new TcpCli is built on every call; the old one is closed first, so its handlers stop.
		if (tcpClient != null)
			tcpClient.Close();
		// RecvData strips the last two characters of each datagram, matching the two-character
		// separator set on the resolver here.
		tcpClient = new TcpCli(new Coder(Coder.EncodingMothord.UTF8), "C:" + '\\');
		tcpClient.Resovlver = new DatagramResolver("\r\n");
		tcpClient.ReceivedDatagram += RecvData;
		tcpClient.DisConnectedServer += ClientClose;
		tcpClient.ConnectedServer += ClientConn;
		tcpClient.Connect(m_serverIP, m_serverPort);
	}
	//计时器开始
	public void BeginTime()
	{
		if (!socketEnable)
			return;
		// First tick after 2000 ms, then every 8000 ms, on a thread-pool thread.
		m_tmrCount = new Timer(new TimerCallback(TimeCall), null, 2000, 8000);
	}
    //计时器关闭
    public void CloseTime() {
		if (!socketEnable)
			return;
		if (m_tmrCount == null)
		{
			return;
		}
		m_tmrCount.Dispose();
	}
	#endregion
	//心跳
	private void TimeCall(object state)
	{
		// Each tick starts a new thread for the send.
		Thread threatBeat = new Thread(new ThreadStart(DelegateSendHeartBeat));
		threatBeat.Start();
	}
	private void DelegateSendHeartBeat()
	{
		try
		{
			// The heartbeat is just the end tag. Any exception, not only IOException, triggers a
			// reconnect.
			tcpClient.SendText(tcpClient.Resovlver.EndTag);

		}
		catch (Exception e)
		{
			InitSocket();
		}
	}
	#region 收发连接数据
	//发送byte数组
	public void SendMessage(byte[] _byteArray)
	{
		if (!socketEnable)
			return;
		try
		{
			// Only IOException causes a reconnect; other exceptions reach the caller.
			tcpClient.SendByte(_byteArray);
		}
		catch (System.IO.IOException e)
		{
			InitSocket();
		}
	}
    //发送字符串
    public void SendMessage(string m_str) {
		if (!socketEnable) {
			return;
		}
        try {
			// For example, "PlayItem(3)" goes out as "UPlayItem(3)" followed by the end tag.
			string mes = "U"+m_str + tcpClient.Resovlver.EndTag;
			UnityEngine.Debug.Log("Send Message:" + mes);
			tcpClient.SendText(mes);
        } catch (System.IO.IOException e) {
			InitSocket();
		}
	}
	#endregion
	#region 关闭通信
	public void Close()
	{
		if (!socketEnable)
			return;
		CloseTime();
		tcpClient.Close();
		instance = null;
	}
    #endregion
    #region socket响应函数
    private void ClientConn(object sender, NetEventArgs e) {
		if (e.Client.TypeOfConnect == Session.ConnectType.Connect) {
			strInfo = string.Format("A Client Session:{0}  Connect Success.", e.Client.ID);
			// Only a successful connect notifies subscribers, always with "S".
			if (ConnetSEvent != null)
				ConnetSEvent("S");
		} else {
			strInfo = string.Format("A Client Session:{0}  Connect Failure.", e.Client.ID);
		}

		UnityEngine.Debug.Log("TCP Conn: " + strInfo);
	}
	private void ClientClose(object sender, NetEventArgs e)
	{
		if (e.Client.TypeOfExit == Session.ExitType.ExceptionExit)
		{
			strInfo = string.Format("A Client Session:{0} Exception Closed.", e.Client.ID);
		}
		else
		{
			strInfo =  string.Format("A Client Session:{0} Normal Closed.", e.Client.ID);
		}

		UnityEngine.Debug.Log("TCP Close: " + strInfo);
	}
    private void RecvData(object sender, NetEventArgs e) {
        try {
			strInfo = string.Format("recv data:{0} from:{1}.", e.Client.Datagram, e.Client);
			UnityEngine.Debug.Log("TCP RecvData: " + strInfo);
			// Example: "A002Bxyz" plus the two-character terminator gives code "002" and payload
			// "xyz". Characters at index 0 and 4 are never read. A datagram under 5 characters
			// after trimming throws, and the catch below logs it.
			string message = e.Client.Datagram.Substring(0, e.Client.Datagram.Length - 2);
			string BuzType = message.Substring(1, 3);
			message = message.Substring(5);
			switch (BuzType) {
				case "002":
					// Events are raised without a null check. A code with no subscriber throws
					// NullReferenceException, which the catch below logs.
					MacIPEvent(message);
					break;
				case "004":
					LoginEvent(message);
					break;
				case "006":
					OPResponseEvent(message);
					break;
				case "008":
					TotalQuestionID(message);
					break;
				case "112":
					MidTermExam(message);
					break;
				case "114":
					FinalExam(message);
					break;
				case "116":
					QuestionInfo(message);
					break;
				case "118":
					ExamResult(message);
					break;
				case "120":
					QualityTypeGroup(message);
					break;
				case "122":
					QualityTypeDetails(message);
					break;
				case "124":
					OPLTypeGroup(message);
					break;
				case "126":
					OPLImageGroup(message);
					break;
				case "128":
					OPLSubMit(message);
					break;
				case "132":
					EqtIntroduceData(message);
					break;
				case "134":
					EqtIntroduceIdentifyData(message);
					break;
				case "136":
					EqtIntroduceIdentifyResultData(message);
					break;
				case "138":
					TrainingPartData(message);
					break;
				case "140":
					TrainingDiffData(message);
					break;
				case "142":
					CurseArangement(message);
					break;
				case "144":
					OPLClassType(message);
					break;
				case "146":
					OPLDepartMent(message);
					break;
				case "148":
					OPLClass(message);
					break;
				case "150":
					OPLContent(message);
					break;
				default:
					break;
			}
			 // Code "131" also goes to TrainingPartData, the same event as "138".
			 if(BuzType=="131")
			{
				TrainingPartData(message);
			}
		} catch (System.Exception e1) {
			UnityEngine.Debug.Log(e1.ToString());
		}
    }
    #endregion
    #region 委托
    /// <summary>
    /// Every event receives only the payload text that follows the code.
    /// </summary>
    public delegate void EventHandler(string param);
    public event EventHandler ConnetSEvent;
	public event EventHandler MacIPEvent;
	public event EventHandler LoginEvent;
	public event EventHandler OPResponseEvent;
	public event EventHandler TotalQuestionID;
	public event EventHandler QuestionInfo;
	public event EventHandler MidTermExam;
	public event EventHandler FinalExam;
	public event EventHandler ExamResult;
	public event EventHandler QualityTypeGroup;
	public event EventHandler QualityTypeDetails;
	public event EventHandler OPLTypeGroup;
	public event EventHandler OPLImageGroup;
	public event EventHandler OPLSubMit;
	public event EventHandler EqtIntroduceData;
	public event EventHandler EqtIntroduceIdentifyData;
	public event EventHandler EqtIntroduceIdentifyResultData;
	public event EventHandler TrainingPartData;
	public event EventHandler CurseArangement;
	public event EventHandler OPLClassType;
	public event EventHandler OPLDepartMent;
	public event EventHandler OPLClass;
	public event EventHandler OPLContent;
	public event EventHandler TrainingDiffData;
	#endregion
}
