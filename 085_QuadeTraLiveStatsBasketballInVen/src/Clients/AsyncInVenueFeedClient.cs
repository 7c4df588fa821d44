/*
 * Wraps a connected socket as a basketball feed client on top of the shared client base. It adds a
 * set of subscribed message types, and changing that set raises an event. It also carries
 * per-client state for the last action sequence id and a pending play-by-play flag. Construction
 * throws if the socket isn't connected. Receiving begins only when StartListening is called, and a
 * finalizer calls Dispose.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients
{
    public class AsyncInVenueFeedClient : InVenueFeedClientBase, IBasketballInVenueFeedClient
    {
        public event EventHandler SubscribedMessageTypesChanged;
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof (AsyncInVenueFeedClient));

        /// <summary>
        /// Starts as an empty set, so a new client is subscribed to no message types until the
        /// setter runs.
        /// </summary>
        private ReadOnlySet<MessageType> _subscribedMessageTypes = new ReadOnlySet<MessageType>();

        internal AsyncInVenueFeedClient(Socket connectedClientSocket, IMessageSerializer serializer) : base(connectedClientSocket, serializer, false)
        {
            // This check runs after the base constructor has already received the socket. A
            // disconnected socket ends construction with an ArgumentException naming the
            // parameter.
            if (!connectedClientSocket.Connected)
            {
                throw new ArgumentException("Socket is not connected", nameof(connectedClientSocket));
            }
        }

        ~AsyncInVenueFeedClient()
        {
            Dispose();
        }

        public void SetSerializer(IMessageSerializer serializer)
        {
            Serializer = serializer;
        }

        public override string ToString()
        {
            return $"{RemoteIp}:{RemotePort}";
        }

        public ReadOnlySet<MessageType> SubscribedMessageTypes
        {
            get => _subscribedMessageTypes;
            // Every assignment raises SubscribedMessageTypesChanged, even when the value equals
            // the current one or is null. The log joins the types with a trailing comma, so two
            // types log as "A,B,". A null value logs as empty text.
            set
            {
                _subscribedMessageTypes = value;
                _logger.Debug($"Setting subscribed message types: {value?.Aggregate("", (accumulator, t) => accumulator + t + ",")} for client: {this}");
                InvokeSubscribedMessageTypesChanged();
            }
        }

        public void InvokeSubscribedMessageTypesChanged()
        {
            // Exceptions thrown by subscribers are logged and swallowed. A failing handler
            // therefore never reaches the code that set SubscribedMessageTypes.
            try
            {
                SubscribedMessageTypesChanged?.Invoke(this, new InVenueFeedClientEventArgs(this));
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Exception when invoking SubscribedMessageTypesChanged event, client:{RemoteIp}:{RemotePort}");
            }
        }

        public void StartListening()
        {
            StartReceiveTask(string.Empty); // start listening
        }

        public int? LastActionSequenceId { get; set; }
        public bool PlayByPlayOnConnectPending { get; set; }
    }
}
