// Stand-in machinery: the one shared HTTP helper of the stubs (WWW, UnityWebRequest, BestHTTP, Warensoft, ObservableWWW).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    /// <summary>What came back. StatusCode 0 and Error set when no server answered (unreachable, timeout,
    /// offline); otherwise Error is null, whatever the status.</summary>
    public class HttpResult
    {
        public int StatusCode;
        public string Reason;
        public byte[] Bytes = new byte[0];
        public string Error;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Text { get { return Encoding.UTF8.GetString(Bytes); } }
        public bool Ok { get { return Error == null && StatusCode >= 200 && StatusCode < 300; } }
    }

    /// <summary>Real requests through HttpClient. CC_HOSTS maps a host to a loopback address while the
    /// request keeps its original Host header; file:// URLs are read from disk. Send hands the result
    /// back on the player's frame (Pump), SendSync blocks.</summary>
    public static class Http
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            UseCookies = false,
            AllowAutoRedirect = false,
        }) { Timeout = Timeout.InfiniteTimeSpan };
        static readonly ConcurrentQueue<KeyValuePair<int, Action>> done = new ConcurrentQueue<KeyValuePair<int, Action>>();
        static int generation;

        /// <summary>The host map, CC_HOSTS (the engine points it at Settings.Hosts).</summary>
        public static Func<string> HostsSetting = () => Environment.GetEnvironmentVariable("CC_HOSTS");
        /// <summary>No network on the device, CC_OFFLINE (the engine points it at Settings.Offline).</summary>
        public static Func<bool> OfflineSetting = () => Environment.GetEnvironmentVariable("CC_OFFLINE") == "1";

        public static void Send(string method, string url, IDictionary<string, string> headers, byte[] body,
            Action<HttpResult> onDone, double timeoutSeconds = 60)
        {
            int gen = generation;
            SendAsync(method, url, headers, body, timeoutSeconds).ContinueWith(t =>
            {
                HttpResult r = t.Result;
                if (onDone != null)
                {
                    Post(() => onDone(r), gen);
                }
            });
        }

        public static HttpResult SendSync(string method, string url, IDictionary<string, string> headers, byte[] body,
            double timeoutSeconds = 60)
        {
            return SendAsync(method, url, headers, body, timeoutSeconds).GetAwaiter().GetResult();
        }

        /// <summary>Runs an action on the player's next frame.</summary>
        public static void Post(Action action)
        {
            Post(action, generation);
        }

        static void Post(Action action, int gen)
        {
            done.Enqueue(new KeyValuePair<int, Action>(gen, action));
        }

        /// <summary>Called by the engine each frame: runs the finished requests' callbacks.</summary>
        public static void Pump()
        {
            int n = done.Count;
            KeyValuePair<int, Action> item;
            while (n-- > 0 && done.TryDequeue(out item))
            {
                if (item.Key == generation)
                {
                    item.Value();
                }
            }
        }

        /// <summary>Called when the engine resets: callbacks of earlier requests are dropped.</summary>
        public static void Reset()
        {
            Interlocked.Increment(ref generation);
        }

        public static async Task<HttpResult> SendAsync(string method, string url, IDictionary<string, string> headers,
            byte[] body, double timeoutSeconds = 60)
        {
            HttpResult result = new HttpResult();
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    result.Bytes = await File.ReadAllBytesAsync(uri.LocalPath);
                    result.StatusCode = 200;
                    return result;
                }
                if (OfflineSetting())
                {
                    throw new HttpRequestException("Cannot connect to destination host (no network)");
                }
                string target = MapHost(uri);
                if (target == null)
                {
                    throw new HttpRequestException("Cannot resolve destination host " + uri.Host);
                }
                UriBuilder real = new UriBuilder(uri);
                int colon = target.LastIndexOf(':');
                real.Host = colon < 0 ? target : target.Substring(0, colon);
                real.Port = colon < 0 ? 80 : int.Parse(target.Substring(colon + 1));
                real.Scheme = "http";
                var request = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(method) ? "GET" : method.ToUpperInvariant()), real.Uri);
                request.Headers.Host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                }
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        if (string.Equals(h.Key, "Host", StringComparison.OrdinalIgnoreCase) || request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                        {
                            continue;
                        }
                        if (request.Content == null)
                        {
                            request.Content = new ByteArrayContent(new byte[0]);
                        }
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
                using (var response = await client.SendAsync(request, cts.Token))
                {
                    result.StatusCode = (int)response.StatusCode;
                    result.Reason = response.ReasonPhrase;
                    result.Bytes = await response.Content.ReadAsByteArrayAsync(cts.Token);
                    foreach (var h in response.Headers)
                    {
                        result.Headers[h.Key] = string.Join(",", h.Value);
                    }
                    foreach (var h in response.Content.Headers)
                    {
                        result.Headers[h.Key] = string.Join(",", h.Value);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                result.StatusCode = 0;
                result.Error = "Request timeout";
            }
            catch (Exception e)
            {
                result.StatusCode = 0;
                result.Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            return result;
        }

        /// <summary>The address to connect to: the CC_HOSTS entry for host:port, then for host, then `*`
        /// for a non-loopback host; a loopback host unmapped is itself; null when unreachable.</summary>
        public static string MapHost(Uri uri)
        {
            string hosts = HostsSetting() ?? "";
            string star = null;
            string byName = null;
            foreach (string pair in hosts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = pair.Substring(0, eq).Trim();
                string value = pair.Substring(eq + 1).Trim();
                if (string.Equals(key, uri.Host + ":" + uri.Port, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
                if (string.Equals(key, uri.Host, StringComparison.OrdinalIgnoreCase))
                {
                    byName = value;
                }
                else if (key == "*")
                {
                    star = value;
                }
            }
            if (byName != null)
            {
                return byName;
            }
            if (uri.IsLoopback)
            {
                return uri.Host + ":" + uri.Port;
            }
            return star;
        }
    }

    /// <summary>The process's default web proxy, for the .NET web requests of the code itself
    /// (HttpWebRequest): a host that CC_HOSTS maps is reached at its mapped address, any other goes direct, as all do with CC_OFFLINE=1.</summary>
    public class HostMapProxy : IWebProxy
    {
        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination)
        {
            return IsBypassed(destination) ? destination : new Uri("http://" + Http.MapHost(destination));
        }

        public bool IsBypassed(Uri host)
        {
            string target = Http.MapHost(host);
            return target == null || target == host.Host + ":" + host.Port || Http.OfflineSetting();
        }
    }
}
