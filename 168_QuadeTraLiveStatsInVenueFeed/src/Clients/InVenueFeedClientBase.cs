/*
 * Base for a feed client that owns one connected TCP socket, reads line-separated text messages
 * from it and sends serialized messages back. A derived class starts reading by calling
 * StartReceiveTask. Each completed read continues in DispatchReceivedData, which decodes the
 * bytes, splits them into messages, deserializes each through Serializer and passes it to the
 * handlers registered for its exact type, then starts the next read with any unfinished text. Send
 * writes each message as its own line. Disconnect raises Disconnected once and disposes the
 * socket, after which IsConnected is false and the receive loop stops.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.Synchronization.Time;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.InVenueFeed.Clients
{
    public abstract class InVenueFeedClientBase : IInVenueFeedClient, IDisposable
    {
        /// <summary>
        /// Either CR or LF ends a message; a CRLF pair yields an empty piece that the split drops.
        /// </summary>
        private static readonly string[] _messagesDelimiters = { "\r", "\n" };

        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(InVenueFeedClientBase));
        
        /// <summary>
        /// Handlers are keyed by the exact runtime type of a message, so one registered for a base
        /// type is not called for derived messages; several handlers per type are allowed.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConcurrentBag<Delegate>> _handlers = new ConcurrentDictionary<Type, ConcurrentBag<Delegate>>();

        private const int ReadBufferSize = 4096;
        
        /// <summary>
        /// When false, each read is handed to the deserializer as one message without splitting.
        /// </summary>
        private readonly bool _isMultipleMessageMode;

        /// <summary>
        /// Keeps the bytes of a character that is cut off at the end of one read, so that the
        /// character is decoded whole together with the next read.
        /// </summary>
        private readonly Decoder _utf8Decoder = Encoding.UTF8.GetDecoder();

        private readonly object _lastMessageSentTimeStampSync = new object();

        private DateTime _lastMessageSentDateTimeUtc;
        /// <summary>
        /// Gets/sets the time of last message sent to client via Send method
        /// </summary>
        public DateTime LastMessageSentDateTimeUtc
        {
            get
            {
                lock (_lastMessageSentTimeStampSync)
                {
                    return _lastMessageSentDateTimeUtc;
                }
            }
            set
            {
                lock (_lastMessageSentTimeStampSync)
                {
                    _lastMessageSentDateTimeUtc = value;
                }
            }
        }

        /// <summary>
        /// Occurs when the connection with the client is closed
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Determines whether the client is connected to the server
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // TcpSocket is null after Dispose, so this is false once the client has been
                // disposed or Disconnect was called.
                return TcpSocket != null && TcpSocket.Connected && !_isDisconnected;
            }
        }
        
        private bool _isDisconnected;
        private bool _disposed;
        public DateTime DateTimeConnected { get; }
        public DateTime DateTimeUtcConnected { get; }
        public string RemoteIp { get; }
        public int RemotePort { get; }

        internal Socket TcpSocket { get; set; }
        protected IMessageSerializer Serializer { get; set; }
        
        internal Task ReceiveTask { get; set; }

        internal Task DispatchTask { get; set; }

        /// <inheritdoc />
        protected InVenueFeedClientBase(Socket connectedClientSocket, IMessageSerializer serializer, bool supportMultipleMessages = false)
        {
            Guard.ArgumentNotNull(connectedClientSocket, nameof(connectedClientSocket));
            Guard.ArgumentNotNull(serializer, nameof(serializer));

            Serializer = serializer;
            TcpSocket = connectedClientSocket;
            _isMultipleMessageMode = supportMultipleMessages;
            
            // DateTimeConnected is local clock time, while DateTimeUtcConnected comes from the
            // synchronized clock.
            var remoteEndpoint = (IPEndPoint)TcpSocket.RemoteEndPoint;
            RemoteIp = remoteEndpoint.Address.ToString();
            RemotePort = remoteEndpoint.Port;
            DateTimeConnected = DateTime.Now;
            DateTimeUtcConnected = SynchronizedDateTime.GetUtcNow();
        }

        /// <summary>
        /// Closes the connection
        /// </summary>
        public virtual void Disconnect() 
        {
            // The Disconnected event fires only on the first call, but Dispose runs on every call;
            // Dispose(bool) returns early after the first time.
            if (!_isDisconnected)
            {
                _logger.Debug($"Disconnecting client:{RemoteIp}:{RemotePort}");
                _isDisconnected = true;
                InvokeDisconnected();
            }
            
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sends a message to client
        /// </summary>
        /// <param name="messages">Message to send</param>
        public virtual async Task<bool> Send(params MessageBase[] messages)
        {
            // Returns false for no messages, a closed connection, an empty serialized batch or an
            // exception; only the exception is logged.
            if (messages == null || messages.Length == 0)
            {
                return false;
            }
            
            if (!IsConnected)
            {
                return false;
            }

            try
            {
                var messagesSerialized = new StringBuilder();
                foreach (var message in messages)
                {
                    var messageSerialized = Serializer.Serialize(message); 
                    // AppendLine ends each message with a newline, so a receiver splitting on CR
                    // or LF sees one message per line.
                    messagesSerialized.AppendLine(messageSerialized);
                }

                if (messagesSerialized.Length == 0)
                {
                    return false;
                }

                var bytes = Encoding.UTF8.GetBytes(messagesSerialized.ToString());
                var buffer = new ArraySegment<byte>(bytes);
                var bytesSent = await TcpSocket.SendAsync(buffer, SocketFlags.None);
                // A short send is only logged; the method still records the send time and returns
                // true.
                if (bytesSent != bytes.Length)
                {
                    _logger.Error("Error sending In-venue feed data. Sent {0}, Expected to send {1}.", bytesSent, bytes.Length);
                }

                LastMessageSentDateTimeUtc = SynchronizedDateTime.GetUtcNow();

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failed to send a message, client:{RemoteIp}:{RemotePort}");
                return false;
            }
        }

        /// <summary>
        /// Registers a custom handler for a client message
        /// </summary>
        /// <param name="handler">Handler for the message of specified type</param>
        public void RegisterMessageHandler<T>(InVenueFeedMessageHandler<T> handler) where T : MessageBase
        {
            Guard.ArgumentNotNull(handler, nameof(handler));

            var type = typeof(T);
            // The bag is created on the first registration for a type; adding the same handler
            // twice makes it run twice per message.
            _handlers.GetOrAdd(type, _ => new ConcurrentBag<Delegate>()).Add(handler);
        }

        #region Receive and dispatch messages

        /// <summary>
        /// Carries the unfinished text from the previous read, and the buffer this read fills, into
        /// the continuation.
        /// </summary>
        private class DispatchState
        {
            public string MessageLeftOver { get; }

            public ArraySegment<byte> Buffer { get; }

            public DispatchState(string messageLeftOver, ArraySegment<byte> buffer)
            {
                MessageLeftOver = messageLeftOver;
                Buffer = buffer;
            }
        }
        
        protected virtual void Dispose(bool disposing)
        {
            // Runs once; the finalizer path (disposing false) only marks the object disposed and
            // leaves the socket alone.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (TcpSocket != null)
                {
                    TcpSocket.Dispose();
                    TcpSocket = null;
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Each call allocates a fresh 4096-byte buffer and schedules DispatchReceivedData for when
        /// the read completes, so reads run one after another; a disconnected client ends the loop
        /// here.
        /// </summary>
        protected void StartReceiveTask(string messageLeftOver)
        {
            if (!IsConnected)
            {
                return;
            }

            var receiveBuffer = new ArraySegment<byte>(new byte[ReadBufferSize]);

            ReceiveTask = TcpSocket.ReceiveAsync(receiveBuffer, SocketFlags.None);

            DispatchTask = ReceiveTask.ContinueWith(DispatchReceivedData, new DispatchState(messageLeftOver, receiveBuffer));
        }

        private void DispatchReceivedData(Task task, object state)
        {
            var receiveTask = (Task<int>)task;

            // A failed read is treated as a dropped connection and disconnects the client.
            if (receiveTask.Exception != null || receiveTask.IsFaulted)
            {
                var exceptionMessage = receiveTask.Exception?.InnerException?.Message;
                if (string.IsNullOrEmpty(exceptionMessage))
                {
                    _logger.Debug("Client receiving error, connection was possibly dropped.");
                }
                else
                {
                    _logger.Debug("Client receiving error, connection was possibly dropped, message: {0}", exceptionMessage);
                }
                Disconnect();
                return;
            }
            
            // If the client was disconnected meanwhile, the loop ends without another read.
            if (!IsConnected || !receiveTask.IsCompleted)
            {
                return;
            }

            var bytesReceived = receiveTask.Result;
            // Zero bytes means the peer closed the connection.
            if (bytesReceived == 0)
            {
                _logger.Debug("Client received no data, graceful connection close.");
                Disconnect();
                return;
            }

            var dispatchState = (DispatchState)state;
            // The decoder holds back the bytes of a character cut off at the end of the buffer. If
            // a read ends with the first byte of a two-byte character, that character appears at
            // the start of the next read's output.
            var decodedChars = new char[_utf8Decoder.GetCharCount(dispatchState.Buffer.Array, 0, bytesReceived)];
            var decodedCount = _utf8Decoder.GetChars(dispatchState.Buffer.Array, 0, bytesReceived, decodedChars, 0);
            // Text left unfinished by the previous read is prepended, so a message split across
            // reads is parsed whole.
            var fullJson = dispatchState.MessageLeftOver + new string(decodedChars, 0, decodedCount);

            var splitMessageLeftOver = string.Empty;
            try
            {
                if (_isMultipleMessageMode)
                {
                    var replacedData = fullJson.Split(_messagesDelimiters, StringSplitOptions.RemoveEmptyEntries);
                    // Example: "A\nB\nC" gives pieces A, B and C; since it does not end with a
                    // delimiter, C is kept as leftover and only A and B are processed. "A\nB\n"
                    // processes both and keeps nothing.
                    var endedWithDelimiter = _messagesDelimiters.Any(x => fullJson.EndsWith(x));
                    var splitCount = replacedData.Length;
                    if (!endedWithDelimiter)
                    {
                        splitMessageLeftOver = replacedData.Last();
                        splitCount = splitCount - 1;
                    }

                    foreach (var additionalData in replacedData.Take(splitCount))
                    {
                        ProcessMessage(additionalData);
                    }
                }
                else
                {
                    ProcessMessage(fullJson);
                }
            }
            catch (Exception ex)
            {
                // An exception stops processing the remaining pieces of this read; the leftover
                // was already taken, so it still carries into the next read.
                _logger.Error(ex, $"Failed to deserialize a message, client:{RemoteIp}:{RemotePort}");
            }

            // An unterminated message longer than the read buffer size, 4096 characters,
            // disconnects the client instead of being buffered further.
            if (splitMessageLeftOver.Length > ReadBufferSize)
            {
                _logger.Warn($"Disconnecting client due to an incomplete message exceeding {ReadBufferSize} characters, client:{RemoteIp}:{RemotePort}");
                Disconnect();
                return;
            }
            
            StartReceiveTask(splitMessageLeftOver);
        }

        private void ProcessMessage(string json)
        {
            var msg = Serializer.Deserialize(json);
            // A null result from the serializer is dropped.
            if (msg == null)
            {
                return;
            }

            // The check avoids building the log text when debug logging is off.
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("{0}", $"Received message from client:{RemoteIp}:{RemotePort}, type:{msg.Type}, json:\r\n{json}");
            }
            
            DispatchMessage(msg);
        }
        
        private void DispatchMessage(MessageBase message)
        {
            if (!_handlers.TryGetValue(message.GetType(), out var messageHandlers))
            {
                return;
            }

            // ToList takes a snapshot of the bag. Each handler has its own try block, so one
            // failing handler does not stop the rest. DynamicInvoke wraps handler exceptions in
            // TargetInvocationException before they are logged.
            foreach (var handler in messageHandlers.ToList())
            {
                try
                {
                    handler.DynamicInvoke(this, message);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Failed to invoke a message handler, client:{RemoteIp}:{RemotePort}");
                }
            }
        }

        private void InvokeDisconnected()
        {
            try
            {
                // Exceptions from subscribers are logged, so Disconnect still reaches Dispose.
                Disconnected?.Invoke(this, new InVenueFeedClientEventArgs(this));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Exception when invoking Disconnected event, client:{RemoteIp}:{RemotePort}");
            }
        }

        #endregion Receive and dispatch messages
        
        #region IDisposable
        
        ~InVenueFeedClientBase()
        {
            Dispose(false);
        }
        #endregion IDisposable
    }
}
