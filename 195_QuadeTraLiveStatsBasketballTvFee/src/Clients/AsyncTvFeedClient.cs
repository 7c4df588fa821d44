/*
 * Wraps one connected TCP socket as a TV feed client. The constructor records the remote endpoint
 * and starts a receive loop. Each read of up to ReadBufferSize bytes is continued by
 * DispatchReceivedData. That method decodes the bytes, cuts complete CRLF-ended messages out of a
 * buffer kept across reads, deserializes them, hands each to the handlers registered for its
 * runtime type, and then starts the next read. Send writes messages as one CRLF-separated UTF-8
 * block and stamps LastMessageSentDateTimeUtc. Disconnect raises Disconnected once and disposes
 * the socket, after which IsConnected is false and the loop is not rearmed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.TvFeed.Clients.Behaviours;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.TvFeed;
using QuadeTra.LiveStats.Utils.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients
{
    public class AsyncTvFeedClient : ITvFeedClient
    {
        static readonly ILogger Logger = LoggerManager.GetLogger(typeof(AsyncTvFeedClient));

        /// <summary>
        /// Size of the byte array handed to each ReceiveAsync; a message longer than this arrives
        /// over several reads and is joined up in pendingReceived.
        /// </summary>
        protected internal const int ReadBufferSize = 4096;

        /// <summary>
        /// Handlers keyed by the exact message type they were registered for; a bag may hold
        /// several delegates, even the same one twice, and every one of them runs for each matching
        /// message.
        /// </summary>
        readonly ConcurrentDictionary<Type, ConcurrentBag<Delegate>> handlers =
            new ConcurrentDictionary<Type, ConcurrentBag<Delegate>>();

        readonly StringEnumConverter enumConverter = new StringEnumConverter();

        /// <summary>
        /// One decoder kept for the whole connection, so a multi-byte UTF-8 character split between
        /// two reads is completed on the next read rather than decoded in halves.
        /// </summary>
        readonly Decoder receiveDecoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// Holds only the text after the last complete message, which is the start of a message not
        /// yet ended by its delimiter.
        /// </summary>
        readonly StringBuilder pendingReceived = new StringBuilder();

        /// <summary>
        /// Starts as an empty set, so a client is subscribed to nothing until the property is
        /// assigned.
        /// </summary>
        ReadOnlySet<MessageType> subscribedMessageTypes = new ReadOnlySet<MessageType>();

        /// <summary>
        /// Set once by Disconnect; it makes IsConnected false even while the socket itself still
        /// reports Connected.
        /// </summary>
        bool isDisconnected;
        /// <summary>
        /// Guards lastMessageSentDateTimeUtc, which Send writes and which other threads, such as a
        /// ping timer, read.
        /// </summary>
        readonly object lastMessageSentTimeStampSync = new object();
        DateTime lastMessageSentDateTimeUtc;

        internal AsyncTvFeedClient(Socket connectedClientSocket, IMessageSerializer serializer)
        {
            Guard.ArgumentNotNull(connectedClientSocket, nameof(connectedClientSocket));
            Guard.ArgumentNotNull(serializer, nameof(serializer));

            // Reading RemoteEndPoint and starting the receive loop both need a live connection, so
            // an unconnected socket is rejected before either happens.
            if (!connectedClientSocket.Connected)
                throw new ArgumentException("Socket is not connected", nameof(connectedClientSocket));

            TcpSocket = connectedClientSocket;

            var endpoint = (IPEndPoint)TcpSocket.RemoteEndPoint;
            RemoteIp = endpoint.Address.ToString();
            RemotePort = endpoint.Port;

            Serializer = serializer;

            DateTimeConnected = DateTime.Now;
            DateTimeUtcConnected = DateTime.UtcNow;

            // Started last so every field the continuation reads is already set; receiving
            // therefore begins before the builder attaches any behaviours.
            StartReceiveTask();
        }

        public DateTime DateTimeConnected { get; }
        public DateTime DateTimeUtcConnected { get; }

        public DateTime LastMessageSentDateTimeUtc
        {
            get
            {
                lock (lastMessageSentTimeStampSync)
                    return lastMessageSentDateTimeUtc;
            }

            set
            {
                lock (lastMessageSentTimeStampSync)
                    lastMessageSentDateTimeUtc = value;
            }
        }

        /// <summary>
        /// Returns false without writing when it gets no messages or the client is not connected,
        /// and returns false when serialization or the write throws; otherwise it returns true.
        /// </summary>
        public async Task<bool> Send(params MessageBase[] messages)
        {
            if (messages == null || messages.Length == 0)
                return false;

            if (!IsConnected)
                return false;

            try
            {
                var output = new StringBuilder();
                foreach (var m in messages)
                {
                    output.Append(Serializer.Serialize(m));
                    // Each message ends with CRLF, the delimiter the receive side splits on, so
                    // several messages can share one write.
                    output.Append("\r\n");

                    // The indented JSON copy is built only for the debug log, so its cost is paid
                    // only when debug logging is on.
                    if (Logger.IsDebugEnabled)
                    {
                        var json = JsonConvert.SerializeObject(m, Formatting.Indented, enumConverter);
                        Logger.Debug("{0}", $"Sending message to client:{RemoteIp}:{RemotePort}, type:{m.Type}, json:\r\n{json}");
                    }
                }

                var buffer = Encoding.UTF8.GetBytes(output.ToString());
                var sendBuffer = new ArraySegment<byte>(buffer);
                var bytesSent = await TcpSocket.SendAsync(sendBuffer, SocketFlags.None);

                // A short write is only logged; the method still stamps the time and returns true.
                if (bytesSent != buffer.Length)
                    Logger.Error("Error sending TVFeed message. Sent {0}, Expected to send {1}", bytesSent, buffer.Length);

                // Stamped after the write, so a client that has just been sent data is not also
                // sent a ping.
                LastMessageSentDateTimeUtc = DateTime.UtcNow;

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failed to send a message, client:{RemoteIp}:{RemotePort}");
                return false;
            }
        }

        /// <summary>
        /// False once Dispose has cleared TcpSocket, once the socket reports it is closed, or once
        /// Disconnect has run.
        /// </summary>
        public bool IsConnected => TcpSocket != null && TcpSocket.Connected && !isDisconnected;
        protected internal Socket TcpSocket { get; private set; }
        protected internal IMessageSerializer Serializer { get; }
        protected internal Task ReceiveTask { get; private set; }
        protected internal Task DispatchTask { get; private set; }

        public string RemoteIp { get; }
        public int RemotePort { get; }

        public int? LastActionSequenceId { get; set; }

        public ReadOnlySet<MessageType> SubscribedMessageTypes
        {
            get => subscribedMessageTypes;
            set
            {
                // The new set is stored before the change event is raised, so handlers read the
                // new value; the event fires on every assignment, even if the set is unchanged.
                subscribedMessageTypes = value;

                // The aggregate joins names with a trailing comma, e.g. "pbp,box,"; a null value
                // logs as an empty string.
                Logger.Debug(
                    $"Setting subscribed message types: {value?.Aggregate("", (accumulator, t) => accumulator + t + ",")} for client: {this}");

                InvokeSubscribedMessageTypesChanged();
            }
        }

        public bool PlayByPlayOnConnectPending { get; set; }

        public void RegisterMessageHandler<T>(TvFeedMessageHandler<T> handler) where T : MessageBase
        {
            Guard.ArgumentNotNull(handler, nameof(handler));

            // Handlers are matched by the exact runtime type in DispatchMessage, so a handler
            // registered for a base class is not called for derived messages.
            var messageType = typeof(T);

            (handlers.GetOrAdd(messageType, new ConcurrentBag<Delegate>())).Add(handler);
        }

        /// <summary>
        /// Only releases the socket: it neither raises Disconnected nor sets isDisconnected, though
        /// clearing TcpSocket already makes IsConnected false.
        /// </summary>
        public void Dispose()
        {
            if (TcpSocket != null)
            {
                TcpSocket.Dispose();
                TcpSocket = null;
            }
        }

        /// <summary>
        /// Raises Disconnected only on the first call and before the socket is closed; later calls
        /// only run Dispose again, which does nothing once TcpSocket is null.
        /// </summary>
        public void Disconnect()
        {
            if (!isDisconnected)
            {
                Logger.Debug($"Disconnecting client:{RemoteIp}:{RemotePort}");
                isDisconnected = true;
                InvokeDisconnected();
            }

            Dispose();
        }

        /// <summary>
        /// Arms exactly one pending read. It is called again only at the end of
        /// DispatchReceivedData, so reads and their processing never overlap and one continuation
        /// at a time touches the decoder and pendingReceived.
        /// </summary>
        void StartReceiveTask()
        {
            if (!IsConnected)
                return;

            // A fresh buffer for each read, passed to the continuation as its state.
            var receiveBuffer = new ArraySegment<byte>(new byte[ReadBufferSize]);

            ReceiveTask = TcpSocket.ReceiveAsync(receiveBuffer, SocketFlags.None);
            DispatchTask = ReceiveTask.ContinueWith(DispatchReceivedData, receiveBuffer);
        }

        void DispatchReceivedData(Task task, object state)
        {
            var t = (Task<int>)task;

            // A faulted read, such as a reset connection, ends the loop through Disconnect and no
            // new read is started.
            if (t.Exception != null || t.IsFaulted)
            {
                Logger.Debug(
                    $"Client receiving error, connection was possibly dropped, message: {t.Exception.InnerException.Message}");

                Disconnect();
                return;
            }

            // If the client was disconnected while the read was pending, nothing is processed and
            // no new read is started.
            if (IsConnected && (t.IsCompleted && !t.IsFaulted))
            {
                var bytesReceived = t.Result;

                // A read of zero bytes means the peer closed its side of the connection.
                if (bytesReceived == 0)
                {
                    Logger.Debug("Client received no data, graceful connection close");

                    Disconnect();
                    return;
                }
                else
                {
                    var receiveBuffer = (ArraySegment<byte>)state;

                    // Only the first bytesReceived bytes of the buffer are new data for this read.
                    var chars = new char[receiveDecoder.GetCharCount(receiveBuffer.Array, 0, bytesReceived)];
                    receiveDecoder.GetChars(receiveBuffer.Array, 0, bytesReceived, chars, 0);
                    pendingReceived.Append(chars);

                    // The pattern consumes the closing brace along with the CRLF, so it is put
                    // back below. "{\"a\":1}\r\n{\"b\":2}\r\n" splits into "{\"a\":1", "{\"b\":2"
                    // and a tail, which is kept as the start of the next read.
                    var messages =
                        Regex.Split(
                            pendingReceived.ToString(),
                            "}\\s*?\\r\\n",
                            RegexOptions.None,
                            1.Seconds());

                    // The last piece is the text after the final delimiter, which may be empty or
                    // a partial message; with no delimiter it is the whole buffer, so nothing is
                    // dispatched this round.
                    pendingReceived.Clear();
                    pendingReceived.Append(messages[messages.Length - 1]);

                    // Whitespace-only pieces, such as blank lines between messages, are skipped.
                    foreach (var m in messages.Take(messages.Length - 1))
                        if (!string.IsNullOrWhiteSpace(m))
                        {
                            var message = m;

                            if (!message.EndsWith("}"))
                                message += "}";

                            // A piece that fails to deserialize is logged and dropped, and the
                            // remaining pieces are still processed.
                            try
                            {
                                var msg = Serializer.Deserialize(message);
                                if (Logger.IsDebugEnabled)
                                {
                                    var json = JsonConvert.SerializeObject(msg, Formatting.Indented, enumConverter);
                                    Logger.Debug("{0}", $"Received message from client:{RemoteIp}:{RemotePort}, type:{msg.Type}, json:\r\n{json}");
                                }

                                DispatchMessage(msg);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e, $"Failed to deserialize a message, client:{RemoteIp}:{RemotePort}");
                            }
                        }

                    // Rearmed only after every complete message has been dispatched, so slow
                    // handlers delay the next read.
                    StartReceiveTask();
                }
            }
        }

        /// <summary>
        /// Iterates a snapshot of the bag, so handlers added during dispatch do not affect this
        /// pass; each handler receives this client and the message, and one handler's exception is
        /// logged without stopping the rest.
        /// </summary>
        void DispatchMessage(MessageBase message)
        {
            ConcurrentBag<Delegate> handlerDelegates;
            if (handlers.TryGetValue(message.GetType(), out handlerDelegates))
                foreach (var h in handlerDelegates.ToList())
                    try
                    {
                        h.DynamicInvoke(this, message);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, $"Failed to invoke a message handler, client:{RemoteIp}:{RemotePort}");
                    }
        }

        /// <summary>
        /// For each accepted socket, calls serializerProvider and behavioursProvider once, then
        /// lets every behaviour register its handlers on the new client.
        /// </summary>
        public static TvFeedClientBuilder ThreadedTvFeedClientBuilder(Func<IMessageSerializer> serializerProvider,
            Func<IEnumerable<ITvFeedClientBehaviour>> behavioursProvider)
        {
            return new TvFeedClientBuilder(socket =>
            {
                var client = new AsyncTvFeedClient(socket, serializerProvider());

                foreach (var behaviour in behavioursProvider().ToList())
                    behaviour.RegisterBehaviourHandlers(client);

                return client;
            });
        }

        /// <summary>
        /// Releases the socket if Dispose was never called; it does not raise Disconnected.
        /// </summary>
        ~AsyncTvFeedClient()
        {
            Dispose();
        }

        /// <summary>
        /// Gives the same ip:port string that TvFeedClientManager uses as its client key.
        /// </summary>
        public override string ToString()
        {
            return $"{RemoteIp}:{RemotePort}";
        }

        public event EventHandler Disconnected;
        public event EventHandler SubscribedMessageTypesChanged;

        /// <summary>
        /// Subscriber exceptions are logged and not propagated, so a failing listener cannot abort
        /// the SubscribedMessageTypes setter.
        /// </summary>
        void InvokeSubscribedMessageTypesChanged()
        {
            try
            {
                var handler = SubscribedMessageTypesChanged;
                if (handler != null)
                    handler(this, new TvFeedClientEventArgs(this));
            }
            catch (Exception e)
            {
                Logger.Error(e,
                    $"Exception when invoking SubscribedMessageTypesChanged event, client:{RemoteIp}:{RemotePort}");
            }
        }

        /// <summary>
        /// Subscriber exceptions are logged and not propagated, so Disconnect still goes on to
        /// dispose the socket.
        /// </summary>
        void InvokeDisconnected()
        {
            try
            {
                var handler = Disconnected;
                if (handler != null)
                    handler(this, new TvFeedClientEventArgs(this));
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Exception when invoking Disconnected event, client:{RemoteIp}:{RemotePort}");
            }
        }
    }
}
