// Stand-in for WWW, WWWForm and UnityEngine.Networking.UnityWebRequest: real requests (and file:// reads) through StandIn.Http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using StandIn;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly MemoryStream body = new MemoryStream();

        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public byte[] data { get { return body.ToArray(); } }

        public void AddField(string fieldName, string value)
        {
            byte[] field = Encoding.UTF8.GetBytes((body.Length > 0 ? "&" : "") + HttpUtility.UrlEncode(fieldName) + "=" + HttpUtility.UrlEncode(value ?? ""));
            body.Write(field, 0, field.Length);
        }
    }

    /// <summary>A GET (or a POST of a form) that runs at once; yield it, or wait for isDone.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        volatile HttpResult result;
        Texture2D _texture;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Http.SendAsync(postData == null ? "GET" : "POST", url, headers, postData).ContinueWith(t => result = t.Result);
        }

        public string url { get; private set; }
        public bool isDone { get { return result != null; } }
        public override bool keepWaiting { get { return !isDone; } }
        public byte[] bytes { get { return isDone ? result.Bytes : new byte[0]; } }
        public string text { get { return isDone ? result.Text : ""; } }

        /// <summary>Null on success; the transport error or "code reason" for an HTTP error.</summary>
        public string error
        {
            get
            {
                if (!isDone)
                {
                    return null;
                }
                if (result.Error != null)
                {
                    return result.Error;
                }
                return result.StatusCode >= 400 ? result.StatusCode + " " + result.Reason : null;
            }
        }

        /// <summary>The downloaded image; as in Unity, data that is no image gives a small blank texture.</summary>
        public Texture2D texture
        {
            get
            {
                if (_texture == null && isDone)
                {
                    _texture = new Texture2D(8, 8);
                    _texture.LoadImage(bytes);
                }
                return _texture;
            }
        }

        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }

        public static string UnEscapeURL(string s)
        {
            return HttpUtility.UrlDecode(s, Encoding.UTF8);
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequestAsyncOperation : CustomYieldInstruction
    {
        internal volatile bool done;
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Nothing here prevents sending the same request twice; Unity throws
            // InvalidOperationException when SendWebRequest is called a second time.
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
            byte[] body = uploadHandler != null ? uploadHandler.data : null;
            Http.SendAsync(method, url, headers, body, timeout > 0 ? timeout : 0).ContinueWith(t =>
            {
                HttpResult r = t.Result;
                responseCode = r.StatusCode;
                isNetworkError = r.Error != null;
                error = r.Error ?? (r.StatusCode >= 400 ? "HTTP/1.1 " + r.StatusCode + " " + r.Reason : null);
                if (downloadHandler != null)
                {
                    downloadHandler.data = r.Bytes;
                }
                operation.done = true;
            });
            return operation;
        }

        /// <summary>
        /// Empty here, so the request is neither aborted nor released as it is in Unity.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
