/*
 * Wraps an Aliyun OSS client bound to one bucket. The constructor builds the client and creates
 * the bucket if it is missing. UploadFile stores a file and returns a signed GET URL, and
 * AsyncPutObject starts an upload and blocks the caller until PutObjectCallback signals
 * completion. The callback raises PutObjectCallbackEvent with the caller's userParameter, so
 * listeners can tell which upload finished. A static AutoResetEvent links the two upload methods,
 * and CloseOSS drops the client, after which client-backed calls on that instance fail.
 */
namespace Assets.Scripts.Comm
{
    using Aliyun.OSS;
    using Aliyun.OSS.Common;
    using System;
    using System.Threading;
    using UnityEngine;
    using UnityEngine.UI;

    public class OssApi
    {
        // 阿里云OSS的api为：oss-cn-qingdao.aliyuncs.com
        const string accessKeyId = "YOUR_ACCESS_KEY_ID";
        const string accessKeySecret = "YOUR_ACCESS_KEY_SECRET";
        const string endpoint = "oss-cn-qingdao.aliyuncs.com";
        private OssClient client;

        private static OssApi instance = null;
        public OssApi()
        {
            // On a freshly constructed instance client is always null, so this branch always runs.
            if (client == null)
            {
                // The endpoint is reached over plain http, using the key pair held in the
                // constants above.
                client = new OssClient("http://" + endpoint, accessKeyId, accessKeySecret);

                try
                {
                    // If the existence check or the create throws, the error is only logged. The
                    // instance is still returned, and its bucket may not exist.
                    if (!client.DoesBucketExist(Bucket))
                    {
                        client.CreateBucket(Bucket);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Check object Exist failed. {0}", ex.Message);
                }
            }

        }

        private  string Bucket
        {
            get
            {
                return "your-bucket-name";
            }
        }


        /// <summary>
        /// Builds the virtual-host address, with the bucket as a subdomain of the client's endpoint
        /// and no trailing slash, so callers add "/" before a key.
        /// </summary>
        public string FileUrlPrefix
        {
            get
            {
                //空间名称
                return "http://" + Bucket+".oss-cn-qingdao.aliyuncs.com";
            }
        }
        public static OssApi GetInstance()
        {
            if(instance == null)
            {
                instance = new OssApi();
            }
            return instance;
        }
        /// <summary>
        /// Uploads the local file under the given key, then returns a GET URL signed to expire one
        /// hour from now. On failure null is returned in place of the URL.
        /// </summary>
        public string UploadFile(string file, string key)
        {

            try
            {
                #region 直接上传文件
                // The result is not inspected. A failed upload shows up as an exception, which is
                // caught below and makes the method return null.
                PutObjectResult result = client.PutObject(Bucket, key, file);
                #endregion

                #region 生成签名URL
                // The signed URL stays usable for one hour from this call, after which OSS rejects
                // GET requests made with it.
                GeneratePresignedUriRequest generatePresignedUriRequest = new GeneratePresignedUriRequest(Bucket, key, SignHttpMethod.Get)
                {
                    Expiration = DateTime.Now.AddHours(1)
                };
                string url = client.GeneratePresignedUri(generatePresignedUriRequest).ToString();
                #endregion
                return url;
            }
            catch (Exception ex)
            {

                Console.WriteLine("Check object Exist failed. {0}", ex.Message);
                return null;
            }


        }

        public bool DoesObjectExist(string key)
        {
            return client.DoesObjectExist(Bucket, key);
        }

        // 上传图片回调函数
        public delegate void EventHandler(string param);
        public event EventHandler PutObjectCallbackEvent;
        public void AsyncPutObject(string file, string key, string userParameter)
        {
            try
            {
                ObjectMetadata metadata = new ObjectMetadata();
                // The object is tagged as uncacheable HTML whatever the file's real content type
                // is.
                metadata.CacheControl = "No-Cache";
                metadata.ContentType = "text/html";
                // The value of userParameter comes back as AsyncState and is passed to PutObjectCallbackEvent.
                IAsyncResult asyncResult = client.BeginPutObject(Bucket, key, file, metadata, PutObjectCallback, userParameter);
                // The calling thread blocks until PutObjectCallback sets the event, so on Unity's
                // main thread the frame stalls for the whole upload. If BeginPutObject throws, the
                // wait is skipped.
                _event.WaitOne();
            }
            catch (Exception ex)
            {

                Console.WriteLine("Put object failed, {0}", ex.Message);
            }
        }

        private void PutObjectCallback(IAsyncResult ar)
        {
            try
            {
                // EndPutObject rethrows any upload error into the catch below, so
                // PutObjectCallbackEvent is raised only for successful uploads.
                PutObjectResult result = client.EndPutObject(ar);
                Debug.Log("User Parameter:" + ar.AsyncState);
                Debug.Log("Put object succeeded");

                if(PutObjectCallbackEvent !=null)
                {
                    // AsyncState is cast with as, so a state that is not a string reaches
                    // listeners as null.
                    PutObjectCallbackEvent(ar.AsyncState as string);
                }
            }

            catch (Exception ex)
            {

                Console.WriteLine("Put object failed, {0}", ex.Message);
            }
            finally
            {
                // Set runs after both success and failure, which releases the wait in
                // AsyncPutObject.
                _event.Set();
            }
        }

        /// <summary>
        /// The event is static and auto-resetting: each Set releases one waiter and the event
        /// returns to unsignaled, and all instances share it.
        /// </summary>
        static AutoResetEvent _event = new AutoResetEvent(false);

        public void CloseOSS()
        {
            client = null;
        }
    }
}
