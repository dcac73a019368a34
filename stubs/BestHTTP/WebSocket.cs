// Stand-in for BestHTTP's WebSocket: a real client (System.Net.WebSockets) through the CC_HOSTS map, events on the player's frames.
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSockets
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, string reason);

    public class WebSocket
    {
        readonly ClientWebSocket socket = new ClientWebSocket();

        public Uri Uri { get; private set; }
        public bool IsOpen { get; private set; }
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public WebSocket(Uri uri)
        {
            Uri = uri;
        }

        public void Open()
        {
            Task.Run(Run);
        }

        async Task Run()
        {
            try
            {
                string target = StandIn.Http.MapHost(Uri);
                if (target == null)
                    throw new WebSocketException("Cannot resolve destination host " + Uri.Host);
                UriBuilder real = new UriBuilder(Uri);
                int colon = target.LastIndexOf(':');
                real.Host = colon < 0 ? target : target.Substring(0, colon);
                real.Port = colon < 0 ? 80 : int.Parse(target.Substring(colon + 1));
                real.Scheme = "ws";
                await socket.ConnectAsync(real.Uri, CancellationToken.None);
                IsOpen = true;
                StandIn.Http.Post(() => { if (OnOpen != null) OnOpen(this); });
                byte[] buffer = new byte[8192];
                StringBuilder text = new StringBuilder();
                while (socket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                        break;
                    text.Append(Encoding.UTF8.GetString(buffer, 0, r.Count));
                    if (!r.EndOfMessage)
                        continue;
                    string message = text.ToString();
                    text.Clear();
                    StandIn.Http.Post(() => { if (OnMessage != null) OnMessage(this, message); });
                }
                IsOpen = false;
                ushort code = (ushort)(socket.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                string reason = socket.CloseStatusDescription;
                StandIn.Http.Post(() => { if (OnClosed != null) OnClosed(this, code, reason); });
            }
            catch (Exception ex)
            {
                IsOpen = false;
                StandIn.Http.Post(() => { if (OnError != null) OnError(this, ex.Message); });
            }
        }

        public void Send(string message)
        {
            if (IsOpen)
                socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        public void Close()
        {
            Close(1000, "");
        }

        public void Close(ushort code, string message)
        {
            if (!IsOpen)
                return;
            IsOpen = false;
            socket.CloseOutputAsync((WebSocketCloseStatus)code, message, CancellationToken.None).Wait();
        }
    }
}
