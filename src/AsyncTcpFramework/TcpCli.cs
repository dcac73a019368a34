/*
 * Asynchronous TCP client built on the socket Begin/End pattern. The connect callback creates the
 * Session, starts the first receive and then raises ConnectedServer, with success or failure
 * recorded in TypeOfConnect. Each receive decodes text or saves a file packet, joins it with the
 * leftover through Resovlver if one is set, raises ReceivedDatagram once per message on a cloned
 * session, and then starts the next receive. A zero-byte read or an error raises
 * DisConnectedServer and closes. Callbacks run on socket worker threads.
 */
using System;
using System.Net.Sockets;

namespace AsyncTcpFramework
{
    /// <summary>
    /// Tcp异步客户端：数据包格式、分包与事件同UdpCli（每个文本消息首字节0x55），连接成功后先挂起接收再通知调用者
    /// </summary>
    public class TcpCli
    {
        private Session _session;
        private bool _isConnected;
        /// <summary>
        /// One buffer shared by every receive; each callback finishes reading it before it starts
        /// the next receive.
        /// </summary>
        private byte[] _recvDataBuffer = new byte[DefaultBufferSize];
        private Coder _coder;
        /// <summary>
        /// The received file name is appended to this string as is, so any separator must already
        /// be part of it.
        /// </summary>
        private string _filePath;

        public const int DefaultBufferSize = 64 * 1024;

        public event NetEvent ConnectedServer;
        public event NetEvent ReceivedDatagram;
        public event NetEvent DisConnectedServer;

        /// <summary>
        /// 包分解器，为空时不分解
        /// </summary>
        public DatagramResolver Resovlver { get; set; }

        public bool IsConnected
        {
            get { return _isConnected; }
        }

        public TcpCli(Coder coder, string saveFilePath)
        {
            _coder = coder;
            _filePath = saveFilePath;
        }

        /// <summary>
        /// 异步连接指定服务器，ip可以是地址或主机名
        /// </summary>
        public virtual void Connect(string ip, int port)
        {
            if (IsConnected)
            {
                // The old session is closed first; its pending receive then ends while
                // _isConnected is false, so no disconnect event fires for it.
                Close();
            }
            Socket clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            clientSocket.BeginConnect(ip, port, new AsyncCallback(Connected), clientSocket);
        }

        public virtual void SendText(string datagram)
        {
            // Empty text is dropped here and empty byte arrays in SendByte, so a zero-length send
            // is never issued.
            if (datagram.Length == 0)
                return;
            SendByte(_coder.GetTextBytes(datagram));
        }

        public virtual void SendByte(byte[] data)
        {
            if (data.Length == 0)
                return;
            if (!_isConnected)
            {
                throw new ApplicationException("没有连接服务器，不能发送数据");
            }
            // SendDataEnd completes the send and only ends the operation; no byte count is
            // reported.
            _session.ClientSocket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendDataEnd), _session.ClientSocket);
        }

        public virtual void Close()
        {
            if (!_isConnected)
            {
                return;
            }
            // Cleared before the socket closes, so that RecvData's error path can tell a local
            // close from a failure.
            _isConnected = false;
            _session.Close();
        }

        protected virtual void SendDataEnd(IAsyncResult iar)
        {
            // A send that finishes after Close finds a disposed socket, and that exception is
            // ignored.
            try
            {
                ((Socket)iar.AsyncState).EndSend(iar);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected virtual void Connected(IAsyncResult iar)
        {
            Socket clientSocket = (Socket)iar.AsyncState;
            // Created before EndConnect so that ConnectedServer gets a session even on failure,
            // with TypeOfConnect holding the outcome.
            _session = new Session(clientSocket);
            try
            {
                clientSocket.EndConnect(iar);
                _session.TypeOfConnect = Session.ConnectType.Connect;
                _isConnected = true;
                // The receive is started before ConnectedServer fires, so data can arrive before
                // the handler has run.
                clientSocket.BeginReceive(_recvDataBuffer, 0, DefaultBufferSize, SocketFlags.None, new AsyncCallback(RecvData), clientSocket);
            }
            catch (SocketException)
            {
                _session.TypeOfConnect = Session.ConnectType.UnConnect;
                _isConnected = false;
            }
            try
            {
                if (ConnectedServer != null)
                {
                    ConnectedServer(this, new NetEventArgs(_session));
                }
            }
            catch (NullReferenceException)
            {
                // 调用者的处理程序未订阅其自身事件时抛出，接收已经挂起
            }
        }

        protected virtual void RecvData(IAsyncResult iar)
        {
            Socket remote = (Socket)iar.AsyncState;
            // Taken once, so this callback keeps using the session that was current when it
            // started even if Connect replaces _session.
            Session session = _session;
            try
            {
                int recv = remote.EndReceive(iar);
                // Zero bytes means the server closed its side, which counts as a normal exit.
                if (recv == 0)
                {
                    Disconnected(session, Session.ExitType.NormalExit);
                    return;
                }
                string datagram;
                // 0x55在每个文本消息之首：缓冲的剩余数据以它开头时，本次读到的是该消息的后续
                if (_recvDataBuffer[0] == 0x55 || (!string.IsNullOrEmpty(session.Datagram) && session.Datagram[0] == 0x55))
                {
                    datagram = _coder.GetEncodingString(_recvDataBuffer, 0, recv);
                }
                else
                {
                    // File branch: the name starts at byte 6 and is buffer[1] - 1 bytes long, so
                    // buffer[1] = 9 reads 8 name bytes.
                    string fileName = _coder.GetEncodingString(_recvDataBuffer, 6, _recvDataBuffer[1] - 1);
                    _coder.SaveFile(_filePath + fileName, _recvDataBuffer);
                    // A saved file is reported as a text line, so it reaches listeners by the same
                    // path as messages.
                    datagram = "Receive File:" + fileName + "##";
                }
                if (ReceivedDatagram != null)
                {
                    // Without a resolver, each read is handed on as exactly one message.
                    string[] datagrams = new string[] { datagram };
                    if (Resovlver != null)
                    {
                        // Earlier leftover is put in front of this read; whatever Resolve leaves
                        // in datagram is stored on the session for the next read.
                        datagram = session.Datagram + datagram;
                        datagrams = Resovlver.Resolve(ref datagram);
                        session.Datagram = datagram;
                    }
                    foreach (string dg in datagrams)
                    {
                        // Each message gets its own clone so that later messages do not overwrite
                        // the Datagram a handler holds; every clone shares the socket.
                        Session copy = (Session)((ICloneable)session).Clone();
                        // Strips the leading 0x55 text tag; file notices do not start with it.
                        copy.Datagram = dg[0] == 0x55 ? dg.Substring(1) : dg;
                        ReceivedDatagram(this, new NetEventArgs(copy));
                    }
                }
                // The next receive starts only after all events have been raised, so handlers run
                // before the shared buffer is overwritten.
                remote.BeginReceive(_recvDataBuffer, 0, DefaultBufferSize, SocketFlags.None, new AsyncCallback(RecvData), remote);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception)
            {
                // 本端Close后挂起的接收也以SocketException结束，此时不再通知；无效的文件包（文件名、路径）
                // 等其他异常同样按异常退出断开，不结束进程
                if (_isConnected)
                {
                    Disconnected(session, Session.ExitType.ExceptionExit);
                }
            }
        }

        private void Disconnected(Session session, Session.ExitType exitType)
        {
            // The event fires before Close, so handlers still see the exit kind; Close returns
            // early if the client is already closed.
            session.TypeOfExit = exitType;
            if (DisConnectedServer != null)
            {
                DisConnectedServer(this, new NetEventArgs(session));
            }
            Close();
        }
    }
}
