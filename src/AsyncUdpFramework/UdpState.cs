using System.Net;
using System.Net.Sockets;

namespace AsyncUdpFramework
{
	/// <summary>
	/// 保存信息的类
	/// </summary>
	public class UdpState
	{
		/// <summary>
		/// Udp 连接
		/// </summary>
		public UdpClient udpClient;
		/// <summary>
		/// 发送到的地址
		/// </summary>
		public IPEndPoint ipEndPoint;
		/// <summary>
		/// 每次接收数据的最大字节数
		/// </summary>
		public const int BufferSize=1024;
		/// <summary>
		/// 统计
		/// </summary>
		public int counter;
		/// <summary>
		/// 数据缓冲区
		/// </summary>
		public byte[] buffer = new byte[BufferSize];
	}
}
