// Stand-in for Warensoft's Unity HttpClient: real requests through StandIn.Http, the body text handed to the callback on success.
using System;
using UnityEngine;

namespace Warensoft.Unity.Communication.Client
{
    public class UnityCommunicationManager
    {
        static UnityCommunicationManager instance;

        public static UnityCommunicationManager CreateInstance()
        {
            if (instance == null)
                instance = new UnityCommunicationManager();
            return instance;
        }

        public HttpClient GetHttpClient()
        {
            return new HttpClient();
        }
    }

    public class HttpClient
    {
        const double TimeoutSeconds = 30;

        public void BeginGetHttpContent(string url, Action<string> callback)
        {
            StandIn.Http.Send("GET", url, null, null, r => Finish(url, r, callback), TimeoutSeconds);
        }

        public void BeginPostHttpContent(string url, byte[] data, Action<string> callback)
        {
            StandIn.Http.Send("POST", url, null, data, r => Finish(url, r, callback), TimeoutSeconds);
        }

        static void Finish(string url, StandIn.HttpResult result, Action<string> callback)
        {
            if (!result.Ok)
            {
                Debug.LogError("HTTP request to " + url + " failed: " + (result.Error ?? result.StatusCode + " " + result.Reason));
                return;
            }
            if (callback != null)
                callback(result.Text);
        }
    }
}
