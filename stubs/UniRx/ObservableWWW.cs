// Stand-in for UniRx's ObservableWWW: a GET through the stand-in's shared HTTP helper, answered on the player's frame.
using System;

namespace UniRx
{
    public class WWWErrorException : Exception
    {
        public string RawErrorMessage { get; private set; }
        public string Text { get; private set; }

        public WWWErrorException(string error, string text) : base(error)
        {
            RawErrorMessage = error;
            Text = text;
        }
    }

    public static class ObservableWWW
    {
        // The body comes out on success; an error status or no answer ends in WWWErrorException carrying the body.
        public static IObservable<string> Get(string url)
        {
            return Observable.Create<string>(o =>
            {
                bool disposed = false;
                StandIn.Http.Send("GET", url, null, null, r =>
                {
                    if (disposed)
                    {
                        return;
                    }
                    if (r.Error != null || r.StatusCode >= 400)
                    {
                        o.OnError(new WWWErrorException(r.Error ?? (r.StatusCode + " " + r.Reason), r.Text));
                        return;
                    }
                    o.OnNext(r.Text);
                    o.OnCompleted();
                });
                return new Disposable(() => disposed = true);
            });
        }
    }
}
