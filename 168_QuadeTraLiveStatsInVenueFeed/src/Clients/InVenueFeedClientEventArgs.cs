using System;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    /// <summary>
    /// Event arguments carrying the <see cref="IInVenueFeedClient"/> that connected or disconnected.
    /// </summary>
    public class InVenueFeedClientEventArgs : EventArgs
    {
        public InVenueFeedClientEventArgs(IInVenueFeedClient client)
        {
            Client = client;
        }

        public IInVenueFeedClient Client { get; }
    }
}
