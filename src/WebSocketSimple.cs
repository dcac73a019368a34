/*
 * Immediate-mode GUI for a WebData connection. Start copies the default address, message and text
 * from a new WebData. OnGUI lets the user edit the address, open the socket, send the message and
 * close it. Update logs one queued message per frame as JSON, and OnDestroy closes any socket.
 */
using UnityEngine;
using Assets.Scripts.Comm;

public class WebSocketSimple:MonoBehaviour
{
    private string _address;
    private string _msgToSend;
    private string _text;
    private Vector2 _scrollPos;
    WebData _wabData;

    void Start()
    {
        _wabData = new WebData();
        _address = _wabData.Address;
        _msgToSend = _wabData.MsgToSend;
        _text = _wabData.Text;

    }

    void Update()
    {
            // Only one message is taken per frame, so a backlog drains over several frames.
            if (_wabData.MsgQueue.Count > 0)
            {
                var data = _wabData.MsgQueue.Dequeue();
                Debug.Log(JsonUtility.ToJson(data));
            }
        
    }

    private void OnDestroy()
    {
        if (_wabData.WebSocket != null)
            _wabData.WebSocket.Close();
    }

    private void OnGUI()
    {
        _address = GUILayout.TextField(_address);

        // The open button appears only while no socket exists.
        if (_wabData.WebSocket == null && GUILayout.Button("Open Web Socket"))
        {
            _wabData.Address = _address;
            _wabData.OpenWebSocket();
            _text += "Opening Web Socket...\n";
        }

        if (_wabData.WebSocket != null && _wabData.WebSocket.IsOpen)
        {
            if (GUILayout.Button("Send", GUILayout.MaxWidth(70)))
            {
                _text += "Sending message...\n";
                _wabData.WebSocket.Send(_msgToSend);
            }

            if (GUILayout.Button("Close"))
            {
                // Closes with status code 1000, the WebSocket code for normal closure.
                _wabData.WebSocket.Close(1000, "Bye!");
            }
        }
    }
}
