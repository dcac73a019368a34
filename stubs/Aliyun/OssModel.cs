// Stand-in for the Aliyun OSS SDK's request and result types that OssApi uses.
using System;

namespace Aliyun.OSS
{
    public enum SignHttpMethod
    {
        Get,
        Put
    }

    public class ObjectMetadata
    {
        public string CacheControl { get; set; }
        public string ContentType { get; set; }
    }

    public class PutObjectResult
    {
        public string ETag { get; set; }
    }

    public class GeneratePresignedUriRequest
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public SignHttpMethod Method { get; set; }
        public DateTime Expiration { get; set; }

        public GeneratePresignedUriRequest(string bucketName, string key, SignHttpMethod method)
        {
            BucketName = bucketName;
            Key = key;
            Method = method;
            Expiration = DateTime.Now.AddMinutes(15);
        }
    }
}

namespace Aliyun.OSS.Common
{
    // What the object store answered when it refused a request, or why no answer came.
    public class OssException : Exception
    {
        public int StatusCode { get; private set; }

        public OssException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }
    }
}
