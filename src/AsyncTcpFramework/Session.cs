/*
 * Wraps one socket with an ID made from its handle, plus mutable state that the client fills in:
 * the connect result, the exit kind and the current datagram text. TcpCli clones a session for
 * every received message, so each event carries its own Datagram while all the clones share one
 * socket. Closing any clone closes that shared socket.
 */
using System;
using System.Net.Sockets;

namespace AsyncTcpFramework
{
    /// <summary>
    /// 客户端与服务器之间的会话：套接字、会话标识、收到的数据包与连接、退出状态
    /// </summary>
    public class Session : ICloneable
    {
        public enum ConnectType
        {
            Connect,
            UnConnect
        }

        public enum ExitType
        {
            NormalExit,
            ExceptionExit
        }

        private SessionId _id;
        private Socket _clientSocket;

        public Session(Socket clientSocket)
        {
            this._clientSocket = clientSocket;
            // The handle is cast to int, so a clone built on the same socket starts from the same
            // handle value.
            this._id = new SessionId((int)clientSocket.Handle);
        }

        public SessionId ID
        {
            get { return _id; }
        }

        public Socket ClientSocket
        {
            get { return _clientSocket; }
        }

        /// <summary>
        /// 收到的数据包；在缓冲会话上是尚未成包的剩余数据
        /// </summary>
        public string Datagram { get; set; }

        public ConnectType TypeOfConnect { get; set; }

        public ExitType TypeOfExit { get; set; }

        /// <summary>
        /// 关闭会话的套接字
        /// </summary>
        public void Close()
        {
            if (_clientSocket == null)
            {
                return;
            }
            // Shutdown can throw when the connection is already broken; that is ignored so that
            // Close below still runs.
            try
            {
                if (_clientSocket.Connected)
                {
                    _clientSocket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (SocketException)
            {
            }
            _clientSocket.Close();
        }

        /// <summary>
        /// 复制会话，共用同一套接字
        /// </summary>
        object ICloneable.Clone()
        {
            // Only the socket reference is copied, not the socket itself, so the clone and the
            // original close the same connection.
            Session session = new Session(_clientSocket);
            session.Datagram = Datagram;
            session.TypeOfConnect = TypeOfConnect;
            session.TypeOfExit = TypeOfExit;
            return session;
        }

        public override string ToString()
        {
            return _id.ToString();
        }
    }
}
