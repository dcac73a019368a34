// Stand-in for the Aliyun OSS client: blocking calls to the stand-in server's object store (path style /{bucket}/{key}) through StandIn.Http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Aliyun.OSS.Common;

namespace Aliyun.OSS
{
    /// <summary>
    /// Blocking client that sends plain HTTP requests to endpoint/bucket/key and turns failures
    /// into OssException. Unlike the Aliyun SDK, which addresses buckets as subdomains and signs
    /// every request with the access key, this stub sends no authorization.
    /// </summary>
    public class OssClient
    {
        const double TimeoutSeconds = 30;
        readonly string endpoint;
        readonly string accessKeySecret;

        /// <summary>
        /// accessKeyId is dropped, whereas the SDK uses it for every signature.
        /// </summary>
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            this.endpoint = (endpoint.Contains("://") ? endpoint : "http://" + endpoint).TrimEnd('/');
            this.accessKeySecret = accessKeySecret;
        }

        public bool DoesBucketExist(string bucketName)
        {
            return Exists(BucketPath(bucketName));
        }

        public void CreateBucket(string bucketName)
        {
            Request("PUT", BucketPath(bucketName), null, new byte[0]);
        }

        public bool DoesObjectExist(string bucketName, string key)
        {
            return Exists(ObjectPath(bucketName, key));
        }

        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            return PutObject(bucketName, key, fileToUpload, null);
        }

        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload, ObjectMetadata metadata)
        {
            byte[] body = File.ReadAllBytes(fileToUpload);
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = metadata != null && metadata.ContentType != null ? metadata.ContentType : "application/octet-stream";
            if (metadata != null && metadata.CacheControl != null)
                headers["Cache-Control"] = metadata.CacheControl;
            StandIn.HttpResult result = Request("PUT", ObjectPath(bucketName, key), headers, body);
            string etag;
            result.Headers.TryGetValue("ETag", out etag);
            return new PutObjectResult { ETag = etag };
        }

        // The upload runs on a worker thread, which then calls the callback; EndPutObject gives its result or throws its error.
        public IAsyncResult BeginPutObject(string bucketName, string key, string fileToUpload, ObjectMetadata metadata, AsyncCallback callback, object state)
        {
            Task<PutObjectResult> task = Task.Factory.StartNew(s => PutObject(bucketName, key, fileToUpload, metadata), state);
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult)
        {
            return ((Task<PutObjectResult>)asyncResult).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Unlike the SDK's presigned URL, this one carries no OSSAccessKeyId parameter and signs
        /// only the method, expiry and path.
        /// </summary>
        public Uri GeneratePresignedUri(GeneratePresignedUriRequest request)
        {
            string path = ObjectPath(request.BucketName, request.Key);
            long expires = new DateTimeOffset(request.Expiration).ToUnixTimeSeconds();
            string toSign = request.Method.ToString().ToUpperInvariant() + "\n" + expires + "\n" + path;
            string signature;
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(accessKeySecret ?? "")))
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            return new Uri(endpoint + path + "?Expires=" + expires + "&Signature=" + Uri.EscapeDataString(signature));
        }

        static string BucketPath(string bucketName)
        {
            return "/" + Uri.EscapeDataString(bucketName) + "/";
        }

        static string ObjectPath(string bucketName, string key)
        {
            return BucketPath(bucketName) + string.Join("/", key.Split('/').Select(Uri.EscapeDataString));
        }

        bool Exists(string path)
        {
            StandIn.HttpResult result = StandIn.Http.SendSync("HEAD", endpoint + path, null, null, TimeoutSeconds);
            if (result.Error == null && result.StatusCode == 404)
                return false;
            Check(result, "HEAD", path);
            return true;
        }

        StandIn.HttpResult Request(string method, string path, Dictionary<string, string> headers, byte[] body)
        {
            StandIn.HttpResult result = StandIn.Http.SendSync(method, endpoint + path, headers, body, TimeoutSeconds);
            Check(result, method, path);
            return result;
        }

        static void Check(StandIn.HttpResult result, string method, string path)
        {
            if (result.Error != null)
                throw new OssException(0, method + " " + path + ": " + result.Error);
            if (!result.Ok)
                throw new OssException(result.StatusCode, method + " " + path + ": " + result.StatusCode + " " + result.Reason);
        }
    }
}
