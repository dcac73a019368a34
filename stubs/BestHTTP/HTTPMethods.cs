// Stand-in for BestHTTP's request methods and finished-callback delegate.
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post,
        Delete
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
