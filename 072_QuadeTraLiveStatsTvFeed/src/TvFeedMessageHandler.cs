namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     Action to be taken when a particular type of message is received on a TCP connection.
    /// </summary>
    /// <param name="client">The TCP connection the message was sent on.</param>
    /// <param name="message">The message to be handled.</param>
    public delegate void TvFeedMessageHandler<in TMessage>(ITvFeedClient client, TMessage message) where TMessage : MessageBase;
}
