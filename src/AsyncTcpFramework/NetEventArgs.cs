/*
 * Carries the Session that a network event concerns; the constructor rejects null, so Client is
 * never null.
 */
using System;
namespace AsyncTcpFramework
{
    public class NetEventArgs : EventArgs
    {
        private Session _client;

        public NetEventArgs(Session client)
        {
            if (client == null)
            {
                throw new ArgumentNullException();
            }

            this._client = client;
        }

        public Session Client
        {
            get { return this._client; }
        }

    }
}
