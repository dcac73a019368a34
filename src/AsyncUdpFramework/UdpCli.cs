/*
 * Wraps a datagram socket as a client with connect, send, receive and close, and reports progress
 * through three events that each carry an AsyncTcpFramework.Session. Connect starts BeginConnect.
 * Connected then builds the session, sets the connected flag, raises ConnectedServer and starts
 * the receive loop. In that loop RecvData handles one datagram at a time in a single shared 4 MB
 * buffer, then starts the next BeginReceive. Each datagram is decoded as text or saved as a file,
 * optionally split by the resolver, and handed to handlers as a cloned session. Sending only works
 * after Connected has succeeded, because the send methods use the _session and _isConnected that
 * it sets.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace AsyncUdpFramework
{
	/// <summary>
	/// UDP客户端程序
	/// </summary>
	public class UdpCli 
	{
		#region 字段属性定义
		/// <summary>
		/// 客户端会话
		/// </summary>
		private AsyncTcpFramework.Session _session;
		/// <summary>
		/// 连接状态，True已连接，False未连接
		/// </summary>
		private bool _isConnected;
		/// <summary>
		/// 连接通知事件
		/// </summary>
		public event AsyncTcpFramework.NetEvent ConnectedServer;
		/// <summary>
		/// 收到数据包通知事件
		/// </summary>
		public event AsyncTcpFramework.NetEvent ReceivedDatagram;
		/// <summary>
		/// 断开连接通知事件
		/// </summary>
		public event AsyncTcpFramework.NetEvent DisConnectedServer;
	
		/// <summary>
		/// 获取客户端会话对象
		/// </summary>
		public AsyncTcpFramework.Session ClientSession
		{
			get { return _session; }
		}
		/// <summary>
		/// 获取连接状态，True已连接，False未连接
		/// </summary>
		public bool IsConnected
		{
			get { return _isConnected; }
		}

		/// <summary>
		/// 默认接收数据大小
		/// </summary>
		public const int DefaultBufferSize=1024*4096;
		/// <summary>
		/// 数据接收缓冲区
		/// </summary>
		private byte[] _recvDataBuffer=new byte[UdpCli.DefaultBufferSize];

		/// <summary>
		/// 数据包分包器对象，默认为空，不分解包
		/// </summary>
		private AsyncTcpFramework.DatagramResolver _resolver=null;
		
		/// <summary>
		/// 数据转换器对象
		/// </summary>
		private AsyncTcpFramework.Coder _coder;

		/// <summary>
		/// 文件保存路径
		/// </summary>
		private string _filePath;
		#endregion

		#region 属性定义
		/// <summary>
		/// 包分解转换器对象，默认情况下，不进行包分解
		/// </summary>
		public AsyncTcpFramework.DatagramResolver Resovlver
		{
			get { return _resolver;}
			set { _resolver=value; }
		}
		/// <summary>
		/// 编码解码器对象
		/// </summary>
		public AsyncTcpFramework.Coder ServerCoder
		{
			get { return _coder;}
		}
		
		/// <summary>
		/// 文件保存路径，由构造函数指定
		/// </summary>
		public string FilePath
		{
			get { return _filePath;}
		}
		#endregion

		/// <summary>
		/// 创建Udp异步客户端
		/// </summary>
		/// <param name="saveFilePath">文件保存路径</param>
		public UdpCli(string saveFilePath)
		{
			// Without a coder argument, the Default encoding method is used for converting text
			// and files.
			this._coder=new AsyncTcpFramework.Coder(AsyncTcpFramework.Coder.EncodingMothord.Default);			
			this._filePath=saveFilePath;
		}
		/// <summary>
		/// 创建Udp异步客户端
		/// </summary>
		/// <param name="coder">编码解码器</param>
		/// <param name="saveFilePath">文件保存路径</param>
		public UdpCli(AsyncTcpFramework.Coder coder,string saveFilePath)
		{
			this._coder=coder;
			this._filePath=saveFilePath;
		}
	
		/// <summary>
		/// 异步连接指定服务器
		/// </summary>
		/// <param name="ip">服务器IP地址</param>
		/// <param name="port">服务器侦听端口</param>
		public virtual void Connect(string ip,int port)
		{
			// Reconnecting closes the old session first, so at most one session is held at a time.
			// For a datagram socket, connecting only fixes the default peer, so later sends and
			// receives need no address.
			if (IsConnected)
			{//如果已经连接，先关闭连接
				Close();
			}
			//初始化Socket
			Socket clientSocket=new Socket(AddressFamily.InterNetwork,SocketType.Dgram,ProtocolType.Udp);
			//创建远程服务器网络地址
			IPEndPoint serverPoint=new IPEndPoint(IPAddress.Parse(ip),port);
			//挂起连接请求
			clientSocket.BeginConnect(serverPoint,new AsyncCallback(Connected),clientSocket);
		}
		/// <summary>
		/// 发送文本数据包
		/// </summary>
		/// <param name="datagram">待发的数据包内容</param>
		/// <remarks>发送的数据包内容的编码遵循ServerCoder属性指定的编码</remarks>
		public virtual void SendText(string datagram)
		{
			// An empty string returns before the connection check, so it never throws, even when
			// disconnected. A null string throws on .Length.
			if(datagram.Length==0)
				return;
			if (!_isConnected)
			{
				throw new ApplicationException("没有连接服务器，不能发送数据");
			}
			
			// GetTextBytes decides the byte layout, and the result goes out as one datagram with
			// no further framing.
			byte[] buffer=_coder.GetTextBytes(datagram);

			//开始发送数据包
			_session.ClientSocket.BeginSend(buffer,0,buffer.Length,SocketFlags.None,new AsyncCallback(SendDataEnd),_session.ClientSocket);
		}
		
		/// <summary>
		/// 发送二进制数据包
		/// </summary>
		/// <param name="_data">待发的数据包</param>
		public virtual void SendByte(byte[] _data)
		{
			if(_data.Length==0)
				return;
			if (!_isConnected)
			{
				throw new ApplicationException("没有连接服务器，不能发送数据");
			}
						
			//开始发送数据包
			_session.ClientSocket.BeginSend(_data,0,_data.Length,SocketFlags.None,new AsyncCallback(SendDataEnd),_session.ClientSocket);
		}

		/// <summary>
		/// 发送文件
		/// </summary>
		/// <param name="FilePath">文件路径</param>
		public virtual void SendFile(string FilePath)
		{
			// The checks run in order: an empty path returns, a missing connection throws
			// ApplicationException, and a missing file throws Exception. An existing file is read
			// whole by GetFileBytes and sent as one datagram.
			if(FilePath.Length==0)
				return;
			if (!_isConnected)
			{
				throw new ApplicationException("没有连接服务器，不能发送数据");
			}
			//判断文件是否存在
			if(File.Exists(FilePath))
			{
				//读取数据包数据
				byte[] buffer=_coder.GetFileBytes(FilePath);

				//开始发送数据包
				_session.ClientSocket.BeginSend(buffer,0,buffer.Length,SocketFlags.None,new AsyncCallback(SendDataEnd),_session.ClientSocket);
			}
			else
			{
				throw new Exception("文件不存在");
			}
		}

		/// <summary>
		/// 关闭连接
		/// </summary>
		public virtual void Close()
		{	
			// A second call, or a call before Connected has succeeded, returns without touching
			// _session.
			if (!_isConnected)
			{//连接状态不在已连接，直接返回
				return;
			}
			this._session.Close();
			// _session is set to null after Session.Close, so the next Connect works with a fresh
			// session created in Connected.
			this._session=null;
			//修改连接标志
			_isConnected=false;	
		}
		
		/// <summary>
		/// 发送数据成功
		/// </summary>
		/// <param name="iar"></param>
		protected virtual void SendDataEnd(IAsyncResult iar)
		{
			Socket remote = (Socket)iar.AsyncState;
			// EndSend completes the send and raises any socket error on this callback thread. The
			// byte count is not used.
			int sent = remote.EndSend(iar);			
		}
		
		/// <summary>
		/// 连接完成回调
		/// </summary>
		/// <param name="iar"></param>
		protected virtual void Connected(IAsyncResult iar)
		{
			// The socket arrives through AsyncState because BeginConnect passed it as the state.
			Socket clientSocket=(Socket)iar.AsyncState;
			try
			{
				//结束挂起的异步连接
				clientSocket.EndConnect(iar);
				//实例化客户端会话对象
				_session=new AsyncTcpFramework.Session(clientSocket);				
				// The session and the flag are set before ConnectedServer fires, so handlers can
				// already send. Receiving starts only after the handlers return.
				_session.TypeOfConnect=AsyncTcpFramework.Session.ConnectType.Connect;
				_isConnected=true;//修改连接状态
				if(ConnectedServer!=null)
				{
					//连接成功，通知调用者
					ConnectedServer(this,new AsyncTcpFramework.NetEventArgs(_session));
				}
				// Every later RecvData reuses the same _recvDataBuffer, so a datagram's bytes are
				// valid only until the next BeginReceive.
				_session.ClientSocket.BeginReceive(this._recvDataBuffer,0,UdpCli.DefaultBufferSize,SocketFlags.None,new AsyncCallback(RecvData),clientSocket);
			}
			catch(SocketException)
			{
				//错误的连接
				_session=new AsyncTcpFramework.Session(clientSocket);
				// On failure a session is still created, marked UnConnect, so ConnectedServer
				// fires in both cases and handlers tell them apart by TypeOfConnect.
				_session.TypeOfConnect=AsyncTcpFramework.Session.ConnectType.UnConnect;
				_isConnected=false;//修改连接状态
				if(ConnectedServer!=null)
				{
					//连接完成，通知调用者
					ConnectedServer(this,new AsyncTcpFramework.NetEventArgs(_session));
				}
			}
			catch(NullReferenceException )
			{//连接建立后又中断，因为异步所以能捕获空引用错误
				//这里不做任何处理
			}
		}
	

		/// <summary>
		/// 接收到的数据
		/// </summary>
		protected virtual void RecvData(IAsyncResult iar)
		{
			// Each call handles exactly one datagram of recv bytes in _recvDataBuffer, then starts
			// the next receive unless the session has ended.
			Socket remote = (Socket)iar.AsyncState;
			try
			{
				//结束挂起的异步读取
				int recv = remote.EndReceive(iar);				
				//客户端连接关闭。触发事件
				if (recv == 0)
				{
					//设置退出类型
					_session.TypeOfExit=AsyncTcpFramework.Session.ExitType.NormalExit;
					// A zero-length datagram counts as a normal disconnect. DisConnectedServer
					// fires before Close so handlers still see the session, and no further receive
					// is started.
					if(DisConnectedServer!=null)
					{																			
						//正常退出
						DisConnectedServer(this,new AsyncTcpFramework.NetEventArgs(_session));						
					}
					Close();
					return;
				}
	
				// In a file packet, byte 1 holds the name length plus one and the name starts at
				// offset 6. For example, byte 1 = 9 reads 8 characters from index 6. Only the name
				// part is kept when saving under _filePath, and a notice ending in ## replaces the
				// datagram.
				string datagram=null;//定义数据包
				// The first byte selects the format. 0x55 means text in bytes 1 to recv-1: recv=5
				// with bytes 0x55,'h','i','#','#' gives "hi##". Any other first byte means a file
				// packet.
				if(this._recvDataBuffer[0]==0x55)
				{//文本数据
					//解析文本数据包
					datagram=_coder.GetEncodingString(_recvDataBuffer,1,recv-1);
				}
				else
				{//文件数据
					//解析出文件名
					string fileName=_coder.GetEncodingString(_recvDataBuffer,6,this._recvDataBuffer[1]-1);
					//保存发送的文件
					_coder.SaveFile(this._filePath+Path.GetFileName(fileName),_recvDataBuffer);
					//返回的数据包为文件接收成功
					datagram="Receive File:"+fileName+"##";
				}
				//接收到网传数据，触发事件
				if(ReceivedDatagram!=null)
				{
					// Resolving happens only when a ReceivedDatagram handler exists. Without
					// handlers, even the stored leftover text is not updated.
					if(this._resolver!=null)
					{			
						// Leftover text from earlier packets, kept in _session.Datagram, is put in
						// front so that a message split across datagrams is joined again.
						if(_session.Datagram!=null && _session.Datagram.Length!=0)	
							datagram=_session.Datagram+datagram;//加入缓冲区中的剩余数据，组成完整数据包
						//对数据包按指定的包分隔符分隔并通知调用者
						string[] datagrams=_resolver.Resolve(ref datagram);
						// Resolve takes datagram by ref. Whatever it leaves there after returning
						// the pieces is stored below as the new leftover.
						foreach(string dg in datagrams)
						{
							// Each handler call gets its own clone, so setting Datagram on it
							// leaves the leftover held by _session untouched.
							AsyncTcpFramework.Session session=(AsyncTcpFramework.Session)((ICloneable)_session).Clone();
							session.Datagram=dg;//复制一份数据包
							ReceivedDatagram(this,new AsyncTcpFramework.NetEventArgs(session));							
						}
						//对剩余的数据暂时保存，以便拼成完整的数据包
						_session.Datagram=datagram;			
					}
					else
					{
						//直接通知调用者
						AsyncTcpFramework.Session session=(AsyncTcpFramework.Session)((ICloneable)_session).Clone();
						session.Datagram=datagram;//复制一份数据包
						ReceivedDatagram(this,new AsyncTcpFramework.NetEventArgs(session));	
					}
				}

				//启动下一次读取
				_session.ClientSocket.BeginReceive(this._recvDataBuffer,0,UdpCli.DefaultBufferSize,SocketFlags.None,new AsyncCallback(RecvData),_session.ClientSocket);
			}
			catch(SocketException sex)
			{
				if(sex.SocketErrorCode==SocketError.ConnectionReset||sex.SocketErrorCode==SocketError.ConnectionRefused)
				{//客户端异常退出（Windows报10054连接重置，Linux报连接被拒绝）
					//设置退出类型
					_session.TypeOfExit=AsyncTcpFramework.Session.ExitType.ExceptionExit;
					//关闭当前客户
					if(DisConnectedServer!=null)
					{														
						//异常退出
						DisConnectedServer(this,new AsyncTcpFramework.NetEventArgs(_session));						
					}
					Close();
				}
				else if(sex.SocketErrorCode!=SocketError.OperationAborted)
				{//关闭连接时挂起的读取被取消，不再抛出
					// A rethrown error ends the receive loop, since no new BeginReceive is
					// started.
					throw sex;
				}
			}
			catch(ObjectDisposedException odex)
			{//对象已释放
				// A disposed socket means Close has already run, so the loop stops without
				// starting another receive.
				if(odex!=null)
					odex=null;
			}
			catch(ArgumentException )
			{//数据包格式错误（如文件名长度为0），丢弃该包，启动下一次读取
				// Starting the next receive here keeps the loop alive, and the next datagram
				// simply overwrites the bad packet's bytes.
				_session.ClientSocket.BeginReceive(this._recvDataBuffer,0,UdpCli.DefaultBufferSize,SocketFlags.None,new AsyncCallback(RecvData),_session.ClientSocket);
			}
		}

		/// <summary>
		/// 重新设置连接标志为False
		/// </summary>
		protected virtual void ResetFlag()
		{
			// Only the flag is cleared. Unlike Close, this leaves the session and its socket as
			// they are.
			this._isConnected=false;
		}
	}
}
