using System;
using System.Net.Sockets;

namespace AsyncTcpFramework
{
    /// <summary>
    /// Tcp异步客户端：收发、分包、事件与UdpCli相同，连接使用流式套接字
    /// </summary>
    public class TcpCli : AsyncUdpFramework.UdpCli
    {
        public TcpCli(Coder coder, string saveFilePath) : base(coder, saveFilePath)
        {
        }

        /// <summary>
        /// 异步连接指定服务器，ip可以是地址或主机名
        /// </summary>
        public override void Connect(string ip, int port)
        {
            if (IsConnected)
            {
                Close();
            }
            Socket clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            clientSocket.BeginConnect(ip, port, new AsyncCallback(Connected), clientSocket);
        }
    }
}
