/*
 * Sends the inspector-set m_playMessage once at Start through the shared TCPClient_Sync. Click
 * sends it again on each call and skips only the exact empty string.
 */
using UnityEngine;

/// <summary>
/// 同步 的客户端程序
/// </summary>
public class SocketChild_Sync : MonoBehaviour
{
	private TCPClient_Sync m_clientSocket;
	public string m_playMessage;

	private void Start()
	{
		m_clientSocket =  TCPClient_Sync.GetInstance();
		Click();
		
	}
    public void Click()
	{
		if (m_playMessage == string.Empty)
			return;

		if(m_clientSocket==null)
			return;

		m_clientSocket.SendMessage(m_playMessage);
	}
}
