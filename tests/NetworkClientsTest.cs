using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetworkClientsTest
    {
        // Job 29: SocketRoot's TCP client and SocketChild's UDP client reach the peer that the shipped
        // NetworkConfig.xml names (here the test's loopback sockets on one port).
        [Fact]
        public void TcpAndUdpClientsTalkToThePeerOfNetworkConfig()
        {
            Engine.Reset();
            string data = Path.Combine(Path.GetTempPath(), "cc-net-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Settings.DataPath = data;
            using (UdpClient udpPeer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)udpPeer.Client.LocalEndPoint).Port;
                TcpListener tcpPeer = new TcpListener(IPAddress.Loopback, port);
                tcpPeer.Start();
                string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "NetworkConfig.xml"));
                Directory.CreateDirectory(Application.dataPath);
                File.WriteAllText(Application.dataPath + "\\NetworkConfig.xml", config.Replace("15730", port.ToString()));
                try
                {
                    // TCP: typed receive events from the peer's frames, and a frame sent to it.
                    Play.Do("add SocketRoot SocketRoot");
                    Engine.Frame();
                    TcpClient peer = tcpPeer.AcceptTcpClientAsync().Result;
                    string login = null;
                    TCPClient.instance.LoginEvent += message => login = message;
                    NetworkStream stream = peer.GetStream();
                    Write(stream, "U#004#ok\r\n");
                    Assert.True(Wait(() => login != null));
                    Assert.Equal("ok", login);
                    // Each message whole and without its 0x55 marker however the stream is cut: two
                    // messages in one write, then one message in two writes.
                    string response = null;
                    TCPClient.instance.OPResponseEvent += message => response = message;
                    Write(stream, "U#004#one\r\nU#006#two\r\nU#006#thr");
                    Assert.True(Wait(() => response != null));
                    Assert.Equal("one", login);
                    Assert.Equal("two", response);
                    Write(stream, "ee\r\n");
                    Assert.True(Wait(() => response == "three"));
                    TCPClient.instance.SendMessage("PlayItem(3)");
                    stream.ReadTimeout = 5000;
                    string sent = string.Empty;
                    byte[] buffer = new byte[256];
                    while (!sent.Contains("\r\n"))
                    {
                        sent += Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    }
                    Assert.Equal("UPlayItem(3)\r\n", sent);
                    // The connect with no ConnetSEvent handler still logs.
                    Assert.Contains(Engine.Log.ToArray(), line => line.StartsWith("TCP Conn: ") && line.EndsWith("Connect Success."));

                    // UDP: the play text and the rotation packet (the int 10, then x, y, z, w).
                    UDPClient udp = UDPClient.GetInstance();
                    Assert.True(Wait(() => udp.strInfo != null && udp.strInfo.Contains("Connect Success")));
                    Play.Do("add SocketChild SocketChild");
                    SocketChild child = UnityEngine.Object.FindObjectOfType<SocketChild>();
                    child._playItemEnable = true;
                    child._playItem = 3;
                    Engine.Frame();
                    udpPeer.Client.ReceiveTimeout = 5000;
                    IPEndPoint from = null;
                    byte[] rotation = udpPeer.Receive(ref from);
                    Assert.Equal(20, rotation.Length);
                    Assert.Equal(10, BitConverter.ToInt32(rotation, 0));
                    Quaternion q = Quaternion.AngleAxis(90, new Vector3(1, 0, 0));
                    Assert.Equal(q.x, BitConverter.ToSingle(rotation, 4), 4);
                    Assert.Equal(q.w, BitConverter.ToSingle(rotation, 16), 4);
                    Assert.Equal("PlayItem(3)", Encoding.ASCII.GetString(udpPeer.Receive(ref from)));

                    // A peer that goes away ends the UDP session as an exception exit, not the process.
                    udpPeer.Close();
                    udp.SendMessage("PlayItem(4)");
                    Assert.True(Wait(() => udp.strInfo.Contains("Exception Closed")));
                }
                finally
                {
                    if (TCPClient.instance != null)
                    {
                        TCPClient.instance.Close();
                    }
                    if (UDPClient.instance != null)
                    {
                        UDPClient.instance.CloseTime();
                    }
                    tcpPeer.Stop();
                    Engine.Reset();
                }
            }
        }

        // Job 29: WebSocketSimple, placed with `add` and pressed through its GUILayout buttons, opens a web
        // socket to the stand-in server at WebData's address, gets its message echoed and closes.
        [Fact]
        public void TheWebSocketSampleOpensSendsGetsTheEchoAndCloses()
        {
            var server = Play.Server(out _);
            try
            {
                Play.Start(0, "127.0.0.1:8089=" + server.Address);
                Play.Do("add WebSocket WebSocketSimple");
                Engine.Frame();
                Play.Do("gui Open Web Socket");
                Assert.True(Play.Until(() => Engine.Log.Contains("{\"key\":\"open\",\"value\":\"ws://127.0.0.1:8089/ws\"}")), string.Join("\n", Engine.Log));
                Play.Do("gui Send");
                Assert.True(Play.Until(() => Engine.Log.Contains("{\"key\":\"message\",\"value\":\"Hello World!\"}")));
                Play.Do("gui Close");
                Assert.True(Play.Until(() => Engine.Log.Contains("{\"key\":\"closed\",\"value\":\"Bye!\"}")));
            }
            finally
            {
                server.Stop();
            }
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static bool Wait(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }
    }
}
