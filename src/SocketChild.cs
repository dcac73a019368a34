/*
 * Sends this object's rotation, turned first by a fixed 90° about X, as a 20-byte binary packet
 * through the shared UDPClient whenever it has changed since the last physics step. Start fetches
 * the client and sends one packet holding only the fixed offset. It then sends an optional
 * PlayItem text command and sets the static _bstart flag that gates FixedUpdate. Each packet is an
 * int 10 followed by the x, y, z and w floats.
 */
using UnityEngine;

/// <summary>
/// 同步 的客户端程序
/// </summary>
public class SocketChild : MonoBehaviour
{
    private UDPClient m_clientSocket;
    private Quaternion _Init;
    /// <summary>
    /// Last quaternion sent. It starts as the all-zero default, which differs from any rotation, so
    /// the first FixedUpdate always sends.
    /// </summary>
    private Quaternion _Pre;
    /// <summary>
    /// Fixed 90° rotation about X, premultiplied onto every outgoing rotation.
    /// </summary>
    private Quaternion _SelfQ;
    /// <summary>
    /// Static, so it is shared by every instance; any instance's Start sets it true.
    /// </summary>
    public static bool _bstart = true;
    public bool _playItemEnable;
    public int _playItem;

    private void Start()
    {
        m_clientSocket = UDPClient.GetInstance();
        _Init = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
		_SelfQ=Quaternion.AngleAxis(90, new Vector3(1.0f, 0, 0));
        InitEsphere();

        if (_playItemEnable)
        {
            string playMessage = "PlayItem(" + _playItem.ToString() + ")";
            m_clientSocket.SendMessage(playMessage);
        }

        _bstart = true;
    }

    private void InitEsphere()
    {
        Quaternion q = _SelfQ;
        // Layout is 4 bytes of int 10, then x, y, z and w as 4-byte floats at offsets 4, 8, 12 and
        // 16, for 20 bytes in the machine's byte order.
        byte[] number = System.BitConverter.GetBytes(10);
        byte[] bx = System.BitConverter.GetBytes(q.x);
        byte[] by = System.BitConverter.GetBytes(q.y);
        byte[] bz = System.BitConverter.GetBytes(q.z);
        byte[] bw = System.BitConverter.GetBytes(q.w);
        byte[] bytedata = new byte[number.Length + bx.Length + by.Length + bz.Length + bw.Length];
        System.Array.Copy(number, bytedata, number.Length);
        System.Array.Copy(bx, 0, bytedata, number.Length, bx.Length);
        System.Array.Copy(by, 0, bytedata, number.Length + bx.Length, by.Length);
        System.Array.Copy(bz, 0, bytedata, number.Length + bx.Length + by.Length, bz.Length);
        System.Array.Copy(bw, 0, bytedata, number.Length + bx.Length + by.Length + bz.Length, bw.Length);

        m_clientSocket.SendMessage(bytedata);
    }

    private void Update()
    {

    }

    private void FixedUpdate()
    {
        if (_bstart)
            SendQuaternion();
    }

    private void SendQuaternion()
    {
        if (m_clientSocket == null)
            return;
        // With an identity transform rotation, q equals _SelfQ, so the packet matches the one
        // InitEsphere sent.
        Quaternion q = _SelfQ * transform.rotation;
        // Exact component comparison. Any change at all, even a tiny one, produces a send.
        if (q.Equals(_Pre))
            return;
        byte[] number = System.BitConverter.GetBytes(10);
        byte[] bx = System.BitConverter.GetBytes(q.x);
        byte[] by = System.BitConverter.GetBytes(q.y);
        byte[] bz = System.BitConverter.GetBytes(q.z);
        byte[] bw = System.BitConverter.GetBytes(q.w);
        byte[] bytedata = new byte[number.Length + bx.Length + by.Length + bz.Length + bw.Length];
        System.Array.Copy(number, bytedata, number.Length);
        System.Array.Copy(bx, 0, bytedata, number.Length, bx.Length);
        System.Array.Copy(by, 0, bytedata, number.Length + bx.Length, by.Length);
        System.Array.Copy(bz, 0, bytedata, number.Length + bx.Length + by.Length, bz.Length);
        System.Array.Copy(bw, 0, bytedata, number.Length + bx.Length + by.Length + bz.Length, bw.Length);
        try
        {
            m_clientSocket.SendMessage(bytedata);
        }
        catch (System.ApplicationException e)
        {
            Debug.Log(e.ToString());
        }
        _Pre = q;
    }
}
