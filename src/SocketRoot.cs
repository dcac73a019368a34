/*
 * Creates the shared asynchronous TCPClient at Start, then on destroy closes it and disposes its
 * heartbeat timer.
 */
using UnityEngine;
/// <summary>
/// 异步 的客户端程序
/// </summary>
public class SocketRoot : MonoBehaviour
{
	private TCPClient tcpClient;
	void Start()
	{
		tcpClient = TCPClient.GetInstance();
		
	}
	void Update()
	{

	}
	private void OnDestroy()
	{
		tcpClient.Close();
		tcpClient.CloseTime();
	}
}
