// Stand-in for BestHTTP's HTTPRequest: a real request through StandIn.Http, callback on the player's frame, Response null when no answer came.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPRequest : IEnumerator
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        bool finished;

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public byte[] RawData { get; set; }
        public TimeSpan Timeout { get; set; }
        public HTTPResponse Response { get; private set; }

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null)
        {
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, null)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Timeout = TimeSpan.FromSeconds(60);
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = value;
        }

        // Fields make the body a url-encoded form, which sets its own Content-Type.
        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public HTTPRequest Send()
        {
            byte[] body = RawData;
            Dictionary<string, string> sent = new Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
            if (fields.Count > 0)
            {
                string form = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")));
                body = Encoding.UTF8.GetBytes(form);
                sent["Content-Type"] = "application/x-www-form-urlencoded";
            }
            StandIn.Http.Send(MethodType.ToString().ToUpperInvariant(), Uri.ToString(), sent, body, Finish, Timeout.TotalSeconds);
            return this;
        }

        void Finish(StandIn.HttpResult result)
        {
            Response = result.Error == null ? new HTTPResponse(result.StatusCode, result.Reason, result.Bytes) : null;
            if (result.Error != null)
                Debug.Log("HTTP request to " + Uri + " failed: " + result.Error);
            finished = true;
            if (Callback == null)
                return;
            try
            {
                Callback(this, Response);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !finished;
        }

        public void Reset()
        {
        }
    }
}
