using AsyncTcpFramework;

/// <summary>
/// The receive handler that MissionTcpClient.InitSocket attaches: logs each message from the server.
/// </summary>
public partial class MissionTcpClient
{
    private void RecvData(object sender, NetEventArgs e)
    {
        strInfo = string.Format("recv data:{0} from:{1}.", e.Client.Datagram, e.Client);
        UnityEngine.Debug.Log("TCP RecvData:" + strInfo);
    }
}
