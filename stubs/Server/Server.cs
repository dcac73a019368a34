// Stand-in server: one Kestrel listener on 127.0.0.1 that tells the hosts of src/ apart by the Host header.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace StandInServer
{
    /// <summary>A request as the server saw it, for tests and the console log.</summary>
    public class Hit
    {
        public string Method;
        public string Host;
        public string Path;
        public string Query;
        public string Body;
        public int Status;

        public override string ToString()
        {
            return Method + " " + Host + Path + Query + " -> " + Status;
        }
    }

    /// <summary>What a handler answers.</summary>
    public class Reply
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public byte[] Body = new byte[0];

        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static Reply Json(JsonNode node, int status = 200)
        {
            string text = node == null ? "null" : node.ToJsonString(JsonOptions);
            return new Reply { Status = status, Body = Encoding.UTF8.GetBytes(text) };
        }

        public static Reply Bytes(byte[] body, string contentType)
        {
            return new Reply { Body = body, ContentType = contentType };
        }

        public static Reply Empty(int status)
        {
            return new Reply { Status = status, ContentType = "text/plain" };
        }
    }

    /// <summary>A request handed to the handlers: method, host name, decoded path parts, query and body.</summary>
    public class Req
    {
        public string Method;
        public string Host;
        public string Path;
        public string[] Parts;
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body;
        public string ContentType;

        public string Text
        {
            get { return Body == null ? string.Empty : Encoding.UTF8.GetString(Body); }
        }

        public string Q(string name)
        {
            string value;
            return Query.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>The fields of a JSON, url-encoded or multipart body, whatever the Content-Type header claims.</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string text = Text.Trim();
            if (text.StartsWith("{"))
            {
                var obj = JsonNode.Parse(text) as JsonObject;
                if (obj != null)
                {
                    foreach (var pair in obj)
                    {
                        fields[pair.Key] = pair.Value == null ? null
                            : pair.Value.GetValueKind() == JsonValueKind.String ? pair.Value.GetValue<string>() : pair.Value.ToJsonString();
                    }
                }
            }
            else if (text.Contains("Content-Disposition"))
            {
                foreach (Match m in Regex.Matches(text, "name=\"([^\"]+)\"[^\\n]*\\n(?:[^\\r\\n]+\\r?\\n)*\\r?\\n(.*?)\\r?\\n--", RegexOptions.Singleline))
                {
                    fields[m.Groups[1].Value] = m.Groups[2].Value;
                }
            }
            else
            {
                ParseQuery(text, fields);
            }
            return fields;
        }

        public static void ParseQuery(string text, Dictionary<string, string> into)
        {
            foreach (string pair in text.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                into[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
        }
    }

    /// <summary>
    /// The stand-in for every host that src/ calls: the main API, user centre, data hub, register
    /// server, ERP colour card, object store and CDN hosts. Start it in-process (port 0 takes a free
    /// port) or from Program.
    /// </summary>
    public class Server
    {
        public const string OssEndpoint = "oss-cn-qingdao.aliyuncs.com";

        private WebApplication app;

        public Store Store { get; private set; }
        public int Port { get; private set; }
        public ConcurrentQueue<Hit> Hits = new ConcurrentQueue<Hit>();
        public bool LogToConsole;

        private readonly MainApi mainApi;
        private readonly Hosts hosts;

        public Server(string dataFolder)
        {
            Store = new Store(dataFolder);
            mainApi = new MainApi(Store);
            hosts = new Hosts(Store);
        }

        public string Address
        {
            get { return "127.0.0.1:" + Port; }
        }

        public Server Start(int port = 0)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(options => options.Listen(IPAddress.Loopback, port));
            app = builder.Build();
            app.UseWebSockets();
            app.Run(Handle);
            app.StartAsync().GetAwaiter().GetResult();
            Port = new Uri(app.Urls.First()).Port;
            return this;
        }

        public void Stop()
        {
            if (app != null)
            {
                app.StopAsync().GetAwaiter().GetResult();
                ((IAsyncDisposable)app).DisposeAsync().AsTask().GetAwaiter().GetResult();
                app = null;
            }
        }

        public void WaitForShutdown()
        {
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        private async Task Handle(HttpContext context)
        {
            if (context.WebSockets.IsWebSocketRequest && context.Request.Path == "/ws")
            {
                await Echo(context);
                return;
            }
            var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            string rawPath = context.Request.Path.HasValue ? context.Request.Path.ToUriComponent() : "/";
            var req = new Req
            {
                Method = context.Request.Method.ToUpperInvariant(),
                Host = context.Request.Host.Host.ToLowerInvariant(),
                Path = Uri.UnescapeDataString(rawPath),
                Body = body.ToArray(),
                ContentType = context.Request.ContentType
            };
            req.Parts = req.Path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            Req.ParseQuery(context.Request.QueryString.Value ?? string.Empty, req.Query);

            Reply reply;
            try
            {
                reply = Route(req, context.Request.Host.Port);
            }
            catch (Exception e)
            {
                reply = Reply.Json(new JsonObject { ["Message"] = e.Message, ["StatusCode"] = 500 }, 500);
            }

            var hit = new Hit
            {
                Method = req.Method, Host = context.Request.Host.Value, Path = req.Path,
                Query = context.Request.QueryString.Value, Body = req.Text, Status = reply.Status
            };
            Log(hit);

            context.Response.StatusCode = reply.Status;
            context.Response.ContentType = reply.ContentType;
            context.Response.ContentLength = reply.Body.Length;
            if (req.Method != "HEAD")
            {
                await context.Response.Body.WriteAsync(reply.Body, 0, reply.Body.Length);
            }
        }

        /// <summary>The web socket peer (WebData's address): each message comes back as it was sent; a close is answered.</summary>
        private async Task Echo(HttpContext context)
        {
            WebSocket socket = await context.WebSockets.AcceptWebSocketAsync();
            Log(new Hit { Method = "GET", Host = context.Request.Host.Value, Path = "/ws", Status = 101 });
            var buffer = new byte[8192];
            var message = new MemoryStream();
            while (true)
            {
                WebSocketReceiveResult r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                if (r.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseAsync(r.CloseStatus ?? WebSocketCloseStatus.NormalClosure, r.CloseStatusDescription, CancellationToken.None);
                    Log(new Hit { Method = "CLOSE", Host = context.Request.Host.Value, Path = "/ws", Body = r.CloseStatusDescription, Status = 101 });
                    return;
                }
                message.Write(buffer, 0, r.Count);
                if (r.EndOfMessage)
                {
                    byte[] data = message.ToArray();
                    message.SetLength(0);
                    await socket.SendAsync(new ArraySegment<byte>(data), r.MessageType, true, CancellationToken.None);
                    Log(new Hit { Method = "ECHO", Host = context.Request.Host.Value, Path = "/ws", Body = Encoding.UTF8.GetString(data), Status = 101 });
                }
            }
        }

        private void Log(Hit hit)
        {
            Hits.Enqueue(hit);
            if (LogToConsole)
            {
                Console.WriteLine(hit + (hit.Status == 101 && hit.Body != null ? " " + hit.Body : ""));
            }
        }

        private Reply Route(Req req, int? port)
        {
            if (req.Host == OssEndpoint)
            {
                return hosts.ObjectStore(req, req.Parts.FirstOrDefault(), string.Join("/", req.Parts.Skip(1)));
            }
            if (req.Host.EndsWith("." + OssEndpoint))
            {
                return hosts.ObjectStore(req, req.Host.Substring(0, req.Host.Length - OssEndpoint.Length - 1), string.Join("/", req.Parts));
            }
            Reply reply = hosts.Route(req);
            if (reply != null)
            {
                return reply;
            }
            if (req.Parts.Length >= 3 && req.Parts[1].Equals("api", StringComparison.OrdinalIgnoreCase))
            {
                return mainApi.Route(req);
            }
            return hosts.Cdn(req);
        }
    }
}
