using System.Net.Sockets;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients {
    /// <summary>
    /// Delegate for a method that builds new ITvFeedCliets 
    /// </summary>
    public delegate ITvFeedClient TvFeedClientBuilder(
        Socket socket);
}
