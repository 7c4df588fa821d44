using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients {
    /// <summary>
    /// Called when a tv Feed client receives a message
    /// </summary>
    public delegate void TvFeedMessageHandler<in TMessage>(ITvFeedClient client, TMessage message)
        where TMessage : MessageBase;
}
