// Stand-in for BestHTTP's HTTPResponse: the status and body that the server sent back.
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }

        public HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data ?? new byte[0];
        }

        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        public string DataAsText
        {
            get { return Encoding.UTF8.GetString(Data); }
        }
    }
}
