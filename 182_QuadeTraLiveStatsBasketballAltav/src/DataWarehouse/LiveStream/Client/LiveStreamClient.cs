/*
 * Streams outgoing fixture messages over an ILiveStreamConnection and reacts to the replies that
 * come back on it. Connection events drive the lifecycle: on Connected the client sends a publish
 * request line and blocks until the AuthenticatedMessage handler sets an event. That handler
 * records the server's last confirmed id, starts the send queue and keep-alive poll, and raises
 * MessageResendingRequested. Outgoing messages go into a BlockingCollection drained by one
 * long-running task, and incoming data is parsed into messages and dispatched by runtime type
 * through a handler dictionary. Two counters, the last queued id and the last acknowledged id,
 * filter out messages already queued or confirmed, and Disconnecting stops the poll and queue
 * before an optional disconnect message is sent directly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
{
    public class LiveStreamClient : ILiveStreamClient, IDisposable
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStreamClient>();

        private readonly Serializer serializer = new Serializer();
        /// <summary>
        /// Maps each concrete incoming message type to its handler; it is filled once from the
        /// constructor and looked up by exact runtime type, so a subclass of a registered type
        /// finds no handler.
        /// </summary>
        private readonly Dictionary<Type, Action<MessageBase>> messageHandlers = new Dictionary<Type, Action<MessageBase>>();

        /// <summary>
        /// Poll period handed to IntervalAction.StartNew for the keep-alive check; the 15 s and 30
        /// s limits below are compared only when that check runs.
        /// </summary>
        private static readonly TimeSpan LastMessageSentPollInterval = TimespanExtensions.Seconds(5);
        private static readonly TimeSpan MaximumTimeBetweenMessages = TimespanExtensions.Seconds(15);
        /// <summary>
        /// Receive silence longer than this makes the keep-alive check drop the connection with
        /// reason NoHeartBeat instead of sending a keep-alive.
        /// </summary>
        private static readonly TimeSpan HeartbeatTimeout = TimespanExtensions.Seconds(30);
        private readonly TimeSpan authenticationTimeout;
        /// <summary>
        /// Blocks Authenticate until HandleMessage(AuthenticatedMessage) sets it; it is reset on
        /// each Connecting so a previous session's signal cannot release the wait.
        /// </summary>
        private readonly ManualResetEventSlim authenticatedEvent;
        /// <summary>
        /// Reason carried into the DisconnectMessage sent during Disconnecting; null means no
        /// disconnect message is sent, and it is cleared once used and after each Disconnected.
        /// </summary>
        private LiveStreamStopReason? stopReason;
        private IntervalAction keepAliveIntervalAction;
        private DateTime lastMessageSendTimeStamp;
        private DateTime lastMessageReceivedTimeStamp;
        private readonly object lastMessageSentTimeStampSync = new object();
        private readonly object lastMessageReceivedTimeStampSync = new object();

        private Task sendTask;
        private BlockingCollection<MessageBase> sendQueue;
        private CancellationTokenSource sendTaskCancellationTokenSource;

        private readonly object sendTaskLock = new object();
        private readonly object sendLock = new object();

        /// <summary>
        /// Highest message id put on the send queue, held as long so Interlocked.Read and Exchange
        /// can be used, and exposed as int.
        /// </summary>
        private long lastSentMessageId;
        /// <summary>
        /// Highest id the server has confirmed, set from authentication, acks or an
        /// invalid-message-id error.
        /// </summary>
        private long lastConfirmedSequenceId;
        private readonly ILiveStreamConnection connection;

        public bool Authenticated { get; private set; }

        public event EventHandler Connecting;
        public event EventHandler Connected;
        public event EventHandler<DisconnectEventArgs> Disconnected;
        public event EventHandler<FixtureMessageEventArgs> MessageResendingRequested;
        public event EventHandler<FixtureMessageEventArgs> OutgoingMessagesQueued;
        public event EventHandler<FixtureMessageEventArgs> MessageAcknowledged;

        public string FixtureId { get; }

        public int LastSentMessageId
        {
            // The setter only ever stores int values, so casting the long back to int loses
            // nothing.
            get => (int) Interlocked.Read(ref lastSentMessageId);
            private set => Interlocked.Exchange(ref lastSentMessageId, value);
        }

        public int LastConfirmedMessageId
        {
            get => (int) Interlocked.Read(ref lastConfirmedSequenceId);
            private set => Interlocked.Exchange(ref lastConfirmedSequenceId, value);
        }

        /// <summary>
        /// Time of the last message the send task handed to the connection; written by the send
        /// task and read by the keep-alive check, hence the lock.
        /// </summary>
        private DateTime LastMessageSentDateTimeUtc
        {
            get
            {
                lock (lastMessageSentTimeStampSync)
                {
                    return lastMessageSendTimeStamp;
                }
            }

            set
            {
                lock (lastMessageSentTimeStampSync)
                {
                    lastMessageSendTimeStamp = value;
                }
            }
        }

        /// <summary>
        /// Set on every DataRecieved event before parsing, so any incoming data counts as a
        /// heartbeat even if it holds no complete message.
        /// </summary>
        private DateTime LastMessageReceivedTimeStampUtc
        {
            get
            {
                lock (lastMessageReceivedTimeStampSync)
                {
                    return lastMessageReceivedTimeStamp;
                }
            }

            set
            {
                lock (lastMessageReceivedTimeStampSync)
                {
                    lastMessageReceivedTimeStamp = value;
                }
            }
        }

        public LiveStreamClient(
            ILiveStreamConnection connection,
            TimeSpan authenticationTimeout,
            string fixtureId)
        {
            // Handlers are registered before any connection event is subscribed, so no data can be
            // dispatched against an empty dictionary.
            RegisterResponseHandlers();

            FixtureId = fixtureId;
            this.connection = connection;

            this.authenticationTimeout = authenticationTimeout;
            authenticatedEvent = new ManualResetEventSlim();

            // From here the client follows the connection's whole lifecycle until Dispose
            // unsubscribes these handlers.
            connection.Connecting += Connection_Connecting;
            connection.Connected += Connection_Connected;
            connection.Disconnecting += Connection_Disconnecting;
            connection.Disconnected += Connection_Disconnected;
            connection.DataRecieved += Connection_DataRecieved;
        }

        private void Connection_Connecting(object sender, EventArgs e)
        {
            Connecting?.Invoke(this, EventArgs.Empty);

            // Clearing the flag and resetting the event on every connect makes SendMessages drop
            // messages and Authenticate wait afresh until the new session is confirmed.
            Authenticated = false;
            authenticatedEvent.Reset();
        }

        private void Connection_Connected(object sender, EventArgs e)
        {
            // Authenticate blocks this handler until the authenticated message arrives or its
            // timeout throws, so Connected is raised only after a successful authentication; a
            // TimeoutException propagates out of this handler.
            Authenticate();

            Logger.Notice("Connected to Stats Engine streaming end-point ({0}).", FixtureId);
            Connected?.Invoke(this, EventArgs.Empty);
        }

        private void Authenticate()
        {
            string connectionString = FormatConnectionString();
            Logger.Notice("Sending authentication request to livesteam ({0})", connectionString);
            // The request goes straight to the connection, not through the send queue, which does
            // not exist until authentication completes.
            connection.Send(connectionString);

            // Only HandleMessage(AuthenticatedMessage) sets this event, so the wait ends early
            // only when that reply has been dispatched.
            if (authenticatedEvent.Wait(authenticationTimeout))
            {
                return;
            }

            string error = $"Authentication configrmation message not received in specified timeout of {authenticationTimeout.TotalSeconds} s.";
            Logger.Error(error);
            throw new TimeoutException(error);
        }

        private void HandleMessage(AuthenticatedMessage message)
        {
            Logger.Info(
                "Authentication response received from Stats Engine. Last Message ID: {0}",
                message.LastMessageId);

            Authenticated = true;
            // The server's last message id becomes the confirmed id, so SendMessages filters out
            // anything at or below it and resending starts just after it.
            LastConfirmedMessageId = message.LastMessageId;

            // The queue must exist before RequestResending, because any SendMessages call made in
            // response returns without queuing while sendQueue is null.
            StartSendQueue();

            StartKeepAliveTask();

            RequestResending();

            // Inform possibly aggregations that are waiting for authentication to proceed
            // with registration
            authenticatedEvent.Set();
        }

        private void StartSendQueue()
        {
            lock (sendTaskLock)
            {
                // A fresh queue and token are created each session, since StopSendQueue disposes
                // and nulls them.
                sendQueue = new BlockingCollection<MessageBase>();
                sendTaskCancellationTokenSource = new CancellationTokenSource();

                // LongRunning asks the scheduler for a dedicated thread for this blocking consumer
                // loop instead of holding a pool thread.
                sendTask = Task.Factory.StartNew(
                    SendPendingMessages,
                    sendTaskCancellationTokenSource.Token,
                    TaskCreationOptions.LongRunning,
                    TaskScheduler.Default);
            }
        }

        private void StopSendQueue()
        {
            // Taking sendLock as well means no SendMessages or SendMessage call can be between its
            // CanSend check and Add while the queue is completed and disposed.
            lock (sendTaskLock)
            lock (sendLock)
            {
                Logger.Debug("Stopping sending task...");
                try
                {
                    if (sendTask == null)
                    {
                        return;
                    }

                    // Cancelling and completing both end the consumer loop; the wait is capped at
                    // 200 ms so a send blocked on the connection cannot hold up disconnecting.
                    sendTaskCancellationTokenSource?.Cancel();
                    sendQueue?.CompleteAdding();
                    sendTask?.WaitIgnoreCancelled(200.Milliseconds());

                    sendTaskCancellationTokenSource?.Dispose();
                    sendQueue?.Dispose();
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Exception caught while stopping sending task.");
                }
                finally
                {
                    sendQueue = null;
                    sendTask = null;
                    sendTaskCancellationTokenSource = null;
                    // Resetting the queued id lets messages above the confirmed id be queued again
                    // in the next session; the confirmed id is left as it is.
                    LastSentMessageId = 0;
                }
            }
        }

        private void SendPendingMessages()
        {
            try
            {
                // Blocks while the queue is empty, ends with OperationCanceledException on cancel,
                // or ends normally once the queue is completed and drained.
                foreach (MessageBase nextMessage in sendQueue.GetConsumingEnumerable(sendTaskCancellationTokenSource.Token))
                {
                    Logger.Debug("Processing outgoing message: {0}", nextMessage);

                    DateTime beforeSendingTimeStamp = DateTime.UtcNow;

                    // The delay runs from CreatedAt to just before serialization; for example,
                    // created at 10:00:00.0 and dequeued at 10:00:02.5 gives 2.5.
                    if (nextMessage is ActionMessage actionMessage)
                    {
                        // record the delay for diagnostic purposes
                        actionMessage.SendDelayIsSeconds = Convert.ToSingle((beforeSendingTimeStamp - actionMessage.CreatedAt).TotalSeconds);
                    }

                    string serializedMessage = SerializeMessage(nextMessage);

                    Logger.Debug("Sending message to DWH: {0}", serializedMessage);
                    connection.Send(serializedMessage);

                    // The pre-send time is stored only after Send returns, so a failed send does
                    // not reset the keep-alive gap.
                    LastMessageSentDateTimeUtc = beforeSendingTimeStamp;
                }
            }
            catch (OperationCanceledException e)
            {
                Logger.Debug(e, "SendPendingMessages task cancelled.");
            }
            catch (Exception e)
            {
                Logger.Error(e, "SendPendingMessages task terminated due to failure.");
                // Any other failure ends the consumer, after which queued messages would not be
                // sent, so the connection is dropped with true and recovery is left to the
                // connection's lifecycle.
                connection.Disconnect(true);
            }
        }

        private string SerializeMessage(MessageBase msg)
        {
            MessageEnvelope messageEnvelope = new MessageEnvelope
            {
                Message = msg
            };

            // Each message is wrapped in an envelope and ends with CRLF, the same delimiter the
            // incoming data processor splits on.
            return serializer.Serialize(messageEnvelope) + "\r\n";
        }

        private void Connection_DataRecieved(object sender, DataRecievedEventArgs e)
        {
            LastMessageReceivedTimeStampUtc = DateTime.UtcNow;

            // One data event may carry several messages; each is dispatched by runtime type, and
            // unknown types are logged and skipped because GetResponseHandler returns null for
            // them.
            var liveStreamResponse = new LiveStreamResponse(e.Data, serializer);
            foreach (MessageBase message in liveStreamResponse.Messages)
            {
                GetResponseHandler(message)?.Invoke(message);
            }
        }

        private void Connection_Disconnecting(object sender, DisconnectEventArgs e)
        {
            StopKeepAliveTask();
            StopSendQueue();
            // The disconnect message is sent directly on the connection, because the queue has
            // just been stopped and CanSend would now refuse it.
            SendDisconnectMessage();
        }

        private void Connection_Disconnected(object sender, DisconnectEventArgs e)
        {
            Logger.Debug("Connection Disconnected event received.");
            Authenticated = false;
            // Clearing the reason means a later disconnect not started through Disconnect(reason)
            // or the heartbeat check sends no disconnect message.
            stopReason = null;
            Disconnected?.Invoke(this, e);
        }

        public void Connect()
        {
            connection.Start();
        }

        public async Task Disconnect(LiveStreamStopReason reason)
        {
            // The reason is stored before stopping so the Disconnecting handler can put it into
            // the DisconnectMessage.
            stopReason = reason;
            await connection.StopAsync();
        }

        private async Task Disconnect(LiveStreamError error)
        {
            // Used for invalid stream key errors; the stored reason is Other and the server's
            // error text is passed to the connection.
            stopReason = LiveStreamStopReason.Other;
            await connection.StopAsync(true, error.ErrorMessage);
        }

        private void SendDisconnectMessage()
        {
            // Nothing is sent for an unauthenticated session or for a disconnect that has no
            // stored reason.
            if (!Authenticated || !stopReason.HasValue)
            {
                return;
            }

            var disconnectMessage = new DisconnectMessage
            {
                Reason = stopReason.Value
            };
            // Cleared before sending, so a reason is used for at most one disconnect message.
            stopReason = null;

            string serializedMessage = SerializeMessage(disconnectMessage);

            try
            {
                // Send failures are only logged, so the disconnect sequence carries on.
                connection.Send(serializedMessage);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Faield to send message: {0}", disconnectMessage);
            }
        }

        private bool CanSend()
        {
            // False before authentication, after StopSendQueue, or while the connection reports it
            // is not connected.
            return connection.IsConnected && sendQueue != null && !sendQueue.IsAddingCompleted;
        }

        public void SendMessages(params IdMessageBase[] messages)
        {
            // Prevent sending messages before being authenticated only. 
            // Checking for connected or not, stopping sending or not are 
            // delegated to specific call paths.
            if (!Authenticated)
            {
                return;
            }

            // Example: with confirmed id 10 and messages 9 to 12, only 11 and 12 pass on; the
            // private overload then also drops ids at or below the queued id.
            var lastConfirmedId = LastConfirmedMessageId;
            // the following guarantees that we don't send a message twice, and 
            // we don't send an already acknowledged messsage. 
            SendMessages(
                messages.Where(m => m.MessageId > lastConfirmedId));
        }

        private void SendMessages(IEnumerable<IdMessageBase> messages)
        {
            lock (sendLock)
            {
                // sendLock orders this check against Add. StopSendQueue also takes sendLock, so
                // completion cannot happen between the check and Add.
                if (!CanSend())
                {
                    return;
                }

                // Example: queued id 11 and messages 11 and 12 leave only 12 queued, and the
                // counter becomes 12; it takes each added id in turn, so it ends at the highest
                // only when input is ascending.
                var lastSentId = LastSentMessageId;

                Logger.Debug("Adding messages to outgoing queue...");

                // the following guarantees that we don't send a message twice
                // refreshing the same resource twice for example
                foreach (var m in messages.Where(x => x.MessageId > lastSentId))
                {
                    sendQueue.Add(m);
                    LastSentMessageId = m.MessageId;
                }

                // Raised even when no message passed the filter, reporting the current queued id.
                OnOutgoingMessagesQueued();
            }
        }

        private void OnOutgoingMessagesQueued()
        {
            OutgoingMessagesQueued?.Invoke(this, new FixtureMessageEventArgs(FixtureId, LastSentMessageId));
        }

        /// <summary>
        /// Used for keep-alives and latency responses; it skips both id filters and leaves
        /// LastSentMessageId unchanged.
        /// </summary>
        private void SendMessage(MessageBase message)
        {
            lock (sendLock)
            {
                if (!CanSend())
                {
                    Logger.Debug(
                        "Cannot send message {0}. Connection is closed or entered closing phase.",
                        message);
                    return;
                }

                Logger.Debug("Adding message to outgoing queue : {0}", message);
                sendQueue.Add(message);
            }
        }

        private string FormatConnectionString()
        {
            // The version comes from the assembly that holds this class.
            string appVer = "FLSv" + typeof(LiveStreamClient).GetTypeInfo().Assembly.GetName().Version;
            string timestamp = DateTime.UtcNow.ToUnixTimestamp().ToString();
            // Only IPv4 addresses of the local host are listed, joined with commas; with none,
            // localip is empty.
            var localIPs = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.ToString()).ToArray();
            var localIp = string.Join(",", localIPs);

            var paramaters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("timestamp", timestamp),
                new KeyValuePair<string, string>("streamKey", FixtureId),
                new KeyValuePair<string, string>("nohttp", "1"),
                new KeyValuePair<string, string>("sendAcks", "1"),
                new KeyValuePair<string, string>("AppVer", appVer),
                new KeyValuePair<string, string>("localip", localIp)
            };

            // Pairs become key=value joined by &, without escaping, in the order listed, giving
            // timestamp=...&streamKey=...&nohttp=1 and so on.
            string parameterList = paramaters
                .Select(kv => $"{kv.Key}={kv.Value}")
                .Aggregate((s1, s2) => $"{s1}&{s2}");

            // The query string is followed by CRLF twice.
            return $"/v2/basketball/publish?{parameterList}\r\n\r\n";
        }

        private void RequestResending()
        {
            // Asks for resending from the first unconfirmed id; for example, confirmed id 10
            // requests 11 onward.
            MessageResendingRequested?.Invoke(
                this,
                new FixtureMessageEventArgs(FixtureId, LastConfirmedMessageId + 1));
        }

        private void StartKeepAliveTask()
        {
            // Stopping first keeps only one poll active if authentication repeats without a
            // disconnect in between.
            StopKeepAliveTask();
            Logger.Info("Starting keep-alive task...");

            keepAliveIntervalAction = IntervalAction.StartNew(LastMessageSentPollInterval, () =>
            {
                try
                {
                    // Ticks outside an authenticated, connected session do nothing.
                    if (!Authenticated || !connection.IsConnected)
                    {
                        return;
                    }

                    DateTime now = DateTime.UtcNow;

                    // Check if heartbeat timeout has been reached
                    if (now - LastMessageReceivedTimeStampUtc > HeartbeatTimeout)
                    {
                        // To prevent the case of disconnecting on a previous connection
                        // check if we are still connected before disconnecting
                        if (connection.IsConnected)
                        {
                            stopReason = LiveStreamStopReason.NoHeartBeat;
                            connection.Disconnect();
                        }
                    }
                    else if (now - LastMessageSentDateTimeUtc >= MaximumTimeBetweenMessages)
                    {
                        SendMessage(new KeepAliveMessage());
                    }
                }
                catch (Exception e)
                {
                    // Errors are caught and logged here, so none escape into IntervalAction.
                    Logger.Error(e, "Failure sending keepalive message.");
                }
            });
        }

        private void StopKeepAliveTask()
        {
            Logger.Info("Stopping keep-alive task...");

            // Returns when no poll is running, so both StartKeepAliveTask and Disconnecting can
            // call this unconditionally.
            if (keepAliveIntervalAction == null)
            {
                return;
            }

            try
            {
                keepAliveIntervalAction.Dispose();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Exception caught while disposing keep-alive task.");
            }
            finally
            {
                // Nulled even if Dispose throws, so a later start does not reuse the old instance.
                keepAliveIntervalAction = null;
            }
        }

        private void RegisterResponseHandlers()
        {
            RegisterResponseHandler<AckMessage>(HandleMessage);
            RegisterResponseHandler<AuthenticatedMessage>(HandleMessage);
            RegisterResponseHandler<LatencyRequest>(HandleMessage);
            RegisterResponseHandler<ErrorMessage>(HandleMessage);
        }

        private void RegisterResponseHandler<TMessage>(Action<TMessage> handler) where TMessage : MessageBase
        {
            // The wrapper casts back to the concrete type; Dictionary.Add throws if a type is
            // registered twice.
            messageHandlers.Add(typeof(TMessage), message => handler((TMessage)message));
        }

        private Action<MessageBase> GetResponseHandler(MessageBase message)
        {
            // A missing type leaves handler null, which Connection_DataRecieved skips through
            // ?.Invoke.
            if (!messageHandlers.TryGetValue(message.GetType(), out Action<MessageBase> handler))
            {
                Logger.Error("Unexpected message received from data warehouse: '{0}'.", message.Type);
            }

            return handler;
        }

        private void HandleMessage(AckMessage message)
        {
            Logger.Debug(
                "Acknowledgment received from DWH, type: {0}, messageId: {1}, actionId: {2}",
                message.AckType,
                message.MessageId,
                message.ActionNumber);

            int messageId = message.MessageId;
            int lastMessageId = LastConfirmedMessageId;
            // Id 0 and keep-alive or latency acks never advance the confirmed id.
            if (messageId == 0 || message.AckType == "keepalive" || message.AckType == "latencyresponse")
            {
                return;
            }

            // if message correlation ids are out of sync between client and DWH
            // print them out (only for debugging purposes)
            if (messageId - lastMessageId != 1)
            {
                Logger.Warn(
                    $"Possible message sequence with DWH desynchronization, lastSequenceId: " +
                    $"{lastMessageId}, acknowledgedSequenceId: {messageId}");
            }

            // protect against duplicated ack messages later in the sequence
            if (messageId > lastMessageId)
            {
                LastConfirmedMessageId = messageId;

                OnMessageAcknowledged(messageId);
            }
        }

        private void OnMessageAcknowledged(int acknowledgedMessageId)
        {
            MessageAcknowledged?.Invoke(this, new FixtureMessageEventArgs(FixtureId, acknowledgedMessageId));
        }

        private void HandleMessage(LatencyRequest message)
        {
            // Latency requests before authentication get no reply; SendMessage would drop it
            // anyway while the queue is null.
            if (!Authenticated)
            {
                return;
            }

            Logger.Debug("Latency request received from DWH, number: {0}", message.Number);

            var latencyResponse = new LatencyResponse
            {
                Number = message.Number,
                Timestamp = (int)DateTime.UtcNow.ToUnixTimestamp(),
            };

            SendMessage(latencyResponse);
        }

        private void HandleMessage(ErrorMessage message)
        {
            Logger.Error("Error received from Stats Engine: {0}", message.Error);

            LiveStreamError parsedError = ErrorMessageParser.ParseError(message.Error);
            switch (parsedError.ErrorKind)
            {
                case ErrorKind.InvalidStreamKey:
                    // An invalid stream key stops the client with reason Other instead of
                    // reconnecting it.
                    Disconnect(parsedError);
                    break;
                case ErrorKind.InvalidMessageId:
                    var invalidMessageIdError = (InvalidMessageIdError)parsedError;
                    Logger.Warn(
                        "{0} received. Resetting {1} to {2}.",
                        nameof(InvalidMessageIdError),
                        nameof(LastConfirmedMessageId),
                        invalidMessageIdError.ExpectedMessageId - 1);
                    // Example: expected id 15 sets both counters to 14, and resending is requested
                    // from 15, so the queued-id filter accepts 15 onward again.
                    LastConfirmedMessageId = invalidMessageIdError.ExpectedMessageId - 1;
                    // sendLock keeps this reset from interleaving with a SendMessages batch that
                    // is reading and updating the queued id.
                    lock (sendLock)
                    {
                        LastSentMessageId = LastConfirmedMessageId;
                    }
                    RequestResending();
                    break;
                case ErrorKind.Unknown:
                case ErrorKind.InvalidSystemClock:
                case ErrorKind.InvalidMessageFormat:
                case ErrorKind.Timeout:
                    // These errors call Disconnect(true, message) on the connection, the same call
                    // the send task makes on failure.
                    Logger.Warn("Reconnecting due to {0} error received.", parsedError.ErrorKind);
                    connection.Disconnect(true, parsedError.ErrorMessage);
                    break;
                default:
                    // Any ErrorKind not listed throws here, inside the data-received handler, so
                    // later messages from the same data event are not dispatched.
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region IDisposable support
        /// <summary>
        /// Only detaches from the connection; it does not stop the send task, the keep-alive poll
        /// or the connection itself.
        /// </summary>
        public void Dispose()
        {
            Logger.Debug("Disposing {0}...", nameof(LiveStreamClient));
            Authenticated = false;
            connection.DataRecieved -= Connection_DataRecieved;
            connection.Connected -= Connection_Connected;
            connection.Connecting -= Connection_Connecting;
            connection.Disconnecting -= Connection_Disconnecting;
            connection.Disconnected -= Connection_Disconnected;
        }
        #endregion
    }
}
