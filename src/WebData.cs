using System;
using System.Collections.Generic;
using BestHTTP.WebSockets;

/// <summary>
/// State of the web socket sample (WebSocketSimple): the address, the message to send, and the
/// socket's events queued as key/value items ("open", "message", "closed", "error").
/// </summary>
public class WebData
{
    public string Address = "ws://127.0.0.1:8089/ws";
    public string MsgToSend = "Hello World!";
    public string Text = string.Empty;
    public Queue<RtnJsonItem> MsgQueue = new Queue<RtnJsonItem>();
    public WebSocket WebSocket;

    public void OpenWebSocket()
    {
        WebSocket = new WebSocket(new Uri(Address));
        WebSocket.OnOpen += ws => MsgQueue.Enqueue(new RtnJsonItem("open", Address));
        WebSocket.OnMessage += (ws, message) => MsgQueue.Enqueue(new RtnJsonItem("message", message));
        WebSocket.OnClosed += (ws, code, message) =>
        {
            MsgQueue.Enqueue(new RtnJsonItem("closed", message));
            WebSocket = null;
        };
        WebSocket.OnError += (ws, error) =>
        {
            MsgQueue.Enqueue(new RtnJsonItem("error", error));
            WebSocket = null;
        };
        WebSocket.Open();
    }
}
