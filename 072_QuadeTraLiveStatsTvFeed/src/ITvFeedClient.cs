using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     Client of a TV Feed. One TCP connection.
    /// </summary>
    /// <remarks>
    ///     See <see cref="ITvFeedListener" />.
    /// </remarks>
    public interface ITvFeedClient
    {
        /// <summary>
        ///     Gets the local time the client connected.
        /// </summary>
        DateTime DateTimeConnected { get; }

        /// <summary>
        ///     Gets the UTC time the client connected.
        /// </summary>
        DateTime DateTimeUtcConnected { get; }

        /// <summary>
        ///     Gets a value indicating whether the client is still connected.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        ///     Gets the remote IP address.
        /// </summary>
        string RemoteIp { get; }

        /// <summary>
        ///     Gets the remote port number.
        /// </summary>
        int RemotePort { get; }

        /// <summary>
        ///     Gets or sets the last action sequence id.
        /// </summary>
        int? LastActionSequenceId { get; set; }

        /// <summary>
        ///     Gets or sets the UTC time a message was last sent on this client connection.
        /// </summary>
        DateTime LastMessageSentDateTimeUtc { get; set; }

        /// <summary>
        ///     Occurs when the connection is lost.
        /// </summary>
        event EventHandler Disconnected;

        /// <summary>
        /// Occurs when the set of message types this client subscribes to changes, so senders can
        /// recheck what to send.
        /// </summary>
        event EventHandler SubscribedMessageTypesChanged;
        /// <summary>
        /// Closes the connection; the Disconnected event reports when it is lost.
        /// </summary>
        void Disconnect();
        /// <summary>
        /// Sends one or more messages in a single call; the result reports whether sending
        /// succeeded, so callers check it rather than expecting an exception.
        /// </summary>
        Task<bool> Send(params MessageBase[] messages);
    }
}
