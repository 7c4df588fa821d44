/*
 * Keeps one fixture's streaming session with the data warehouse over an injected connection. When
 * the connection comes up, it sends a connection string and blocks until an authenticated reply
 * arrives. Handling that reply seeds the message-id counters, starts a long-running task that
 * drains a blocking send queue, starts a periodic keep-alive check and asks subscribers to resend
 * from the next unconfirmed id. Outgoing id messages are filtered against the confirmed and sent
 * ids and queued under a lock. Incoming data is dispatched by runtime type to the ack,
 * authentication, latency and error handlers. On disconnecting, the keep-alive and queue are
 * stopped before a final disconnect message is sent directly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Utils;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// Session state lives across reconnects: the send queue, its task and the keep-alive timer are
/// rebuilt on each authentication and torn down on each disconnecting.
/// </summary>
public sealed class LiveStreamClient : ILiveStreamClient, IDisposable
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<LiveStreamClient>();
    private const string KeepAlive = "keepalive";
    private const string LatencyResponse = "latencyresponse";
    /// <summary>
    /// The keep-alive callback runs on this period, so the 15 s and 30 s limits below are only
    /// checked to within about 5 s.
    /// </summary>
    private static readonly TimeSpan _lastMessageSentPollInterval = 5.Seconds();
    /// <summary>
    /// For example, if the last send was 16 s ago at a tick, a keep-alive message is queued; at 14
    /// s nothing is sent.
    /// </summary>
    private static readonly TimeSpan _maximumTimeBetweenMessages = 15.Seconds();
    /// <summary>
    /// If nothing at all has been received for longer than this, the client disconnects with the
    /// NoHeartBeat reason instead of sending a keep-alive.
    /// </summary>
    private static readonly TimeSpan _heartbeatTimeout = 30.Seconds();

    private readonly Object _lastMessageSentTimeStampSync = new Object();
    private readonly Object _lastMessageReceivedTimeStampSync = new Object();
    /// <summary>
    /// Guards creating and tearing down the send task, its queue and its token source as one unit.
    /// </summary>
    private readonly object _sendTaskLock = new object();
    /// <summary>
    /// Guards every Add to the send queue against StopSendQueue completing and disposing that
    /// queue. StopSendQueue takes _sendTaskLock first and then this lock; the send methods take
    /// only this one.
    /// </summary>
    private readonly object _sendLock = new object();
    private readonly ISerializer _serializer;
    /// <summary>
    /// Keyed by exact runtime type, so a subclass of a registered message type finds no handler.
    /// </summary>
    private readonly Dictionary<Type, Action<MessageBase>> _messageHandlers;
    private readonly TimeSpan _authenticationTimeout;
    /// <summary>
    /// Reset when connecting and set at the end of the authenticated-message handler; Authenticate
    /// waits on it.
    /// </summary>
    private readonly ManualResetEventSlim _authenticatedEvent;

    /// <summary>
    /// Set by the Disconnect overloads or the heartbeat timeout, then read and cleared by
    /// SendDisconnectMessage. The Disconnected handler also clears it, so a reason never carries
    /// into the next session.
    /// </summary>
    private LiveStreamStopReason? _stopReason;
    private IntervalAction _keepAliveIntervalAction;
    private DateTime _lastMessageSendTimeStamp;
    private DateTime _lastMessageReceivedTimeStamp;
    private Task _sendTask;
    private BlockingCollection<MessageBase> _sendQueue;
    private CancellationTokenSource _sendTaskCancellationTokenSource;
    private readonly string _apiPath;
    private readonly TimeProvider _timeProvider;
    /// <summary>
    /// Both ids are stored as longs and accessed only through Interlocked, so threads see whole
    /// values; the public properties narrow them to int.
    /// </summary>
    private long _lastSentMessageId;
    private long _lastConfirmedSequenceId;

    public event EventHandler Connecting;
    public event EventHandler Connected;
    public event EventHandler<DisconnectEventArgs> Disconnected;
    public event EventHandler<FixtureMessageEventArgs> MessageResendingRequested;
    public event EventHandler<FixtureMessageEventArgs> OutgoingMessagesQueued;
    public event EventHandler<FixtureMessageEventArgs> MessageAcknowledged;

    private readonly ILiveStreamConnection _connection;
    private readonly InformativeConnectionArguments _informativeConnectionArguments;

    public bool Authenticated { get; private set; }

    public string FixtureId { get; }

    /// <summary>
    /// Highest message id put on the send queue. It is set from the server's last id on
    /// authentication and reset to 0 when the queue stops.
    /// </summary>
    public int LastSentMessageId
    {
        get => (int)Interlocked.Read(ref _lastSentMessageId);
        private set => Interlocked.Exchange(ref _lastSentMessageId, value);
    }

    /// <summary>
    /// Highest id the warehouse has acknowledged; outgoing messages at or below it are never
    /// queued.
    /// </summary>
    public int LastConfirmedMessageId
    {
        get => (int)Interlocked.Read(ref _lastConfirmedSequenceId);
        private set => Interlocked.Exchange(ref _lastConfirmedSequenceId, value);
    }

    private DateTime lastMessageSentDateTimeUtc
    {
        get { lock (_lastMessageSentTimeStampSync) return _lastMessageSendTimeStamp; }
        set { lock (_lastMessageSentTimeStampSync) _lastMessageSendTimeStamp = value; }
    }

    private DateTime lastMessageReceivedTimeStampUtc
    {
        get { lock (_lastMessageReceivedTimeStampSync) return _lastMessageReceivedTimeStamp; }
        set { lock (_lastMessageReceivedTimeStampSync) _lastMessageReceivedTimeStamp = value; }
    }

    /// <summary>
    /// Builds the informative arguments from just the application version; the other public
    /// constructor takes them ready-made.
    /// </summary>
    public LiveStreamClient(ILiveStreamConnection connection, TimeSpan authenticationTimeout, string fixtureId, string apiPath, string applicationVersion, TimeProvider timeProvider)
        : this(connection, authenticationTimeout, fixtureId, apiPath, timeProvider)
    {
        _informativeConnectionArguments = new InformativeConnectionArguments
        {
            ApplicationVersion = applicationVersion
        };
    }

    public LiveStreamClient(ILiveStreamConnection connection,
        TimeSpan authenticationTimeout,
        string fixtureId,
        string apiPath,
        InformativeConnectionArguments arguments,
        TimeProvider timeProvider)
        : this(connection, authenticationTimeout, fixtureId, apiPath, timeProvider)
    {
        _informativeConnectionArguments = arguments;
    }

    /// <summary>
    /// Handlers are registered before the connection events are subscribed, so the first received
    /// data already finds the dispatch table filled.
    /// </summary>
    private LiveStreamClient(ILiveStreamConnection connection, TimeSpan authenticationTimeout, string fixtureId, string apiPath, TimeProvider timeProvider)
    {
        _messageHandlers = new Dictionary<Type, Action<MessageBase>>();
        RegisterResponseHandlers();

        FixtureId = fixtureId;
        _connection = connection;
        _authenticationTimeout = authenticationTimeout;

        _apiPath = apiPath;
        _timeProvider = timeProvider;
        _authenticatedEvent = new ManualResetEventSlim();
        _serializer = new Serializer();

        connection.Connecting += Connection_Connecting;
        connection.Connected += Connection_Connected;
        connection.Disconnecting += Connection_Disconnecting;
        connection.Disconnected += Connection_Disconnected;
        connection.DataReceived += Connection_DataReceived;
    }

    /// <summary>
    /// Clears the authenticated state before a new connection attempt, so the later Authenticate
    /// call waits for a fresh confirmation.
    /// </summary>
    private void Connection_Connecting(object sender, EventArgs e)
    {
        try
        {
            Connecting?.Invoke(this, EventArgs.Empty);
            Authenticated = false;
            _authenticatedEvent.Reset();
        }
        catch (Exception ex)
        {
            _logger.Error("Error in connecting connection:  {0}", ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Authenticate blocks this handler until the confirmation is handled or the timeout passes. A
    /// TimeoutException is logged and rethrown to the connection, and Connected is then not raised.
    /// </summary>
    private void Connection_Connected(object sender, EventArgs e)
    {
        try
        {
            Authenticate();
            _logger.Info("Connected to Stats Engine streaming end-point ({0}).", FixtureId);
            Connected?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
            _logger.Error("Error after connected: {0}", ex.Message);
            throw;
        }
    }

    /// <summary>
    /// The wait succeeds only after HandleMessage(AuthenticatedMessage) has set the event. By then
    /// the send queue and keep-alive are already running.
    /// </summary>
    private void Authenticate()
    {
        string cs = FormatConnectionString();
        _logger.Info("Sending authentication request ({0})", cs);
        _connection.Send(cs);
        if (!_authenticatedEvent.Wait(_authenticationTimeout))
        {
            string error = $"Authentication confirmation message not received in specified timeout of {_authenticationTimeout.TotalSeconds} s.";
            _logger.Error(error);
            throw new TimeoutException(error);
        }
    }

    /// <summary>
    /// Order matters here. The counters are set before the queue starts so that the id filters use
    /// the server's position, and the resend request comes after the queue exists because CanSend
    /// needs a live queue. For example, a last id of 41 sets both counters to 41 and requests a
    /// resend from 42.
    /// </summary>
    private void HandleMessage(AuthenticatedMessage message)
    {
        try
        {
            _logger.Info("Authentication response received from Stats Engine. Last Message ID: {0}", message.LastMessageId);
            Authenticated = true;
            LastConfirmedMessageId = message.LastMessageId;
            LastSentMessageId = message.LastMessageId;
            OnMessageAcknowledged(message.LastMessageId);

            _logger.Info("Starting sending queue...");
            StartSendQueue();

            StartKeepAliveTask();

            _logger.Info("Starting request resending...");
            RequestResending();

            _logger.Info("Setting authenticated event...");
            _authenticatedEvent.Set();
            _logger.Info("Authentication event set.");
        }
        catch (Exception ex)
        {
            _logger.Error("Error when handling authentication message {0}", ex.Message);
            throw;
        }
    }

    /// <summary>
    /// A new queue and token source are made for each session, because StopSendQueue disposes and
    /// nulls the previous ones. The task reads both fields when it starts.
    /// </summary>
    private void StartSendQueue()
    {
        lock (_sendTaskLock)
        {
            _sendQueue = new BlockingCollection<MessageBase>();
            _sendTaskCancellationTokenSource = new CancellationTokenSource();
            _sendTask = Task.Factory.StartNew(SendPendingMessages,
                _sendTaskCancellationTokenSource.Token,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }
    }

    /// <summary>
    /// Holding both locks keeps the fields steady during teardown and stops any Add while the queue
    /// is completed and disposed. The finally block nulls everything so CanSend turns false, even
    /// when a step throws.
    /// </summary>
    private void StopSendQueue()
    {
        lock (_sendTaskLock)
        lock (_sendLock)
        {
            _logger.Debug("Stopping sending task...");
            try
            {
                if (_sendTask == null)
                    return;

                // Cancelling ends GetConsumingEnumerable at once, and CompleteAdding makes further
                // adds fail; the wait gives an in-flight send 200 ms to finish.
                _sendTaskCancellationTokenSource?.Cancel();
                _sendQueue?.CompleteAdding();
                _sendTask?.WaitIgnoreCancelled(200.Milliseconds());
                _sendTaskCancellationTokenSource?.Dispose();
                _sendQueue?.Dispose();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught while stopping sending task.");
            }
            finally
            {
                _sendQueue = null;
                _sendTask = null;
                _sendTaskCancellationTokenSource = null;
                // The next authentication sets this id again from the server's reply.
                LastSentMessageId = 0;
            }
        }
    }

    /// <summary>
    /// Consumes messages until cancellation or completion. Cancellation is logged at debug level
    /// only; any other failure, such as a send error, forces a disconnect with a true flag.
    /// </summary>
    private void SendPendingMessages()
    {
        try
        {
            foreach (MessageBase message in _sendQueue.GetConsumingEnumerable(_sendTaskCancellationTokenSource.Token))
            {
                _logger.Debug("Processing outgoing message: {0}", message);
                // The time is taken before serializing and sending but stored only after Send
                // returns, so a failed send does not delay the next keep-alive.
                DateTime timestampUtc = _timeProvider.UtcNow();
                string json = SerializeMessage(message);
                _logger.Debug("Sending message to DWH: {0}", json);
                _connection.Send(json);
                lastMessageSentDateTimeUtc = timestampUtc;
            }
        }
        catch (OperationCanceledException ex)
        {
            _logger.Debug(ex, "SendPendingMessages task cancelled.");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "SendPendingMessages task terminated due to failure.");
            _connection.Disconnect(true, null);
        }
    }

    /// <summary>
    /// Each message is wrapped in an envelope and ends with CRLF, which delimits it on the stream.
    /// </summary>
    private string SerializeMessage(MessageBase msg)
    {
        MessageEnvelope item = new MessageEnvelope { Message = msg };
        string json = _serializer.Serialize(item);
        return json + "\r\n";
    }

    /// <summary>
    /// The receive time is updated before parsing, so even data that fails to parse counts as a
    /// heartbeat.
    /// </summary>
    private void Connection_DataReceived(object sender, DataReceivedEventArgs e)
    {
        try
        {
            lastMessageReceivedTimeStampUtc = _timeProvider.UtcNow();
            var response = new LiveStreamResponse(e.Data, _serializer);
            foreach (MessageBase message in response.Messages)
            {
                var handler = GetResponseHandler(message);
                // A message type with no handler has already been logged in GetResponseHandler and
                // is skipped.
                handler?.Invoke(message);
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Failed in connection data received {0}", ex.Message);
            throw;
        }
    }

    /// <summary>
    /// The keep-alive stops first so it cannot queue anything during teardown. The queue is stopped
    /// next, and the disconnect message then goes straight to the connection because no queue
    /// remains.
    /// </summary>
    private void Connection_Disconnecting(object sender, DisconnectEventArgs e)
    {
        try
        {
            StopKeepAliveTask();
            StopSendQueue();
            SendDisconnectMessage();
        }
        catch (Exception ex)
        {
            _logger.Error("Failed when handing disconnecting {0}", ex.Message);
            throw;
        }
    }

    private void Connection_Disconnected(object sender, DisconnectEventArgs e)
    {
        try
        {
            _logger.Debug("Connection Disconnected event received.");
            Authenticated = false;
            _stopReason = null;
            Disconnected?.Invoke(this, e);
        }
        catch (Exception ex)
        {
            _logger.Error("Failed when handing disconnected {0}", ex.Message);
            throw;
        }
    }

    public void Connect()
    {
        _connection.Start();
    }

    public async Task Disconnect()
    {
        await Disconnect(LiveStreamStopReason.UserInitiated);
    }

    /// <summary>
    /// The reason is recorded before stopping so that the Disconnecting handler can put it in the
    /// disconnect message.
    /// </summary>
    private async Task Disconnect(LiveStreamStopReason reason)
    {
        _stopReason = reason;
        await _connection.StopAsync(false, null);
    }

    /// <summary>
    /// Error-driven stops always use the Other reason and pass the error text with a true flag to
    /// the connection.
    /// </summary>
    private async Task Disconnect(LiveStreamError error)
    {
        _stopReason = LiveStreamStopReason.Other;
        await _connection.StopAsync(true, error.ErrorMessage);
    }

    /// <summary>
    /// Sends nothing unless the client is authenticated and a stop reason is pending. Clearing the
    /// reason before the send means it is used only once, even if the send fails.
    /// </summary>
    private void SendDisconnectMessage()
    {
        if (!Authenticated || !_stopReason.HasValue)
            return;

        var disconnectMessage = new DisconnectMessage
        {
            Reason = _stopReason.Value
        };

        _stopReason = null;
        var text = SerializeMessage(disconnectMessage);

        try
        {
            _connection.Send(text);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to send message: {0}", disconnectMessage);
        }
    }

    /// <summary>
    /// The queue is null before the first authentication and after StopSendQueue, so sending is
    /// refused in both states.
    /// </summary>
    private bool CanSend() => _connection.IsConnected && _sendQueue is { IsAddingCompleted: false };

    /// <summary>
    /// Ids at or below the confirmed id are dropped here, and the private overload then drops ids
    /// at or below the last sent one. For example, with confirmed 10, sent 15 and ids 9 to 17, only
    /// 16 and 17 are queued and LastSentMessageId becomes 17.
    /// </summary>
    public bool SendMessages(params IdMessageBase[] messages)
    {
        if (!Authenticated)
        {
            _logger.Debug("Game {0} is not authenticated, skipping publish of {1} messages.", FixtureId, messages.Length);
            return false;
        }

        int lastConfirmedMessageId = LastConfirmedMessageId;
        return SendMessages(messages.Where(m => m.MessageId > lastConfirmedMessageId));
    }

    private bool SendMessages(IEnumerable<IdMessageBase> messages)
    {
        lock (_sendLock)
        {
            if (!CanSend())
            {
                _logger.Debug("Cannot send messages for {0}. Connection is closed or entered closing phase.", FixtureId);
                return false;
            }

            int lastSentId = LastSentMessageId;
            _logger.Debug("Adding messages to outgoing queue...");
            // lastSentId is read once before the loop, so LastSentMessageId ends as the id of the
            // last queued item in input order.
            foreach (IdMessageBase item in messages.Where(m => m.MessageId > lastSentId))
            {
                _sendQueue.Add(item);
                LastSentMessageId = item.MessageId;
            }
            // Raised whenever sending is allowed, even if the filter left nothing to queue.
            OnOutgoingMessagesQueued();
        }
        return true;
    }

    private void OnOutgoingMessagesQueued()
    {
        OutgoingMessagesQueued?.Invoke(this, new FixtureMessageEventArgs(FixtureId, LastSentMessageId));
    }

    /// <summary>
    /// Used for keep-alive and latency responses. These skip id filtering and are dropped with only
    /// a debug log when sending is not allowed.
    /// </summary>
    private void SendMessage(MessageBase message)
    {
        lock (_sendLock)
        {
            if (!CanSend())
            {
                _logger.Debug("Cannot send message {0}. Connection is closed or entered closing phase.", message);
                return;
            }
            _logger.Debug("Adding message to outgoing queue : {0}", message);
            _sendQueue.Add(message);
        }
    }

    /// <summary>
    /// The pairs are joined as key=value with ampersands, for example "/path?a=1&amp;b=2" followed
    /// by two CRLFs. Aggregate without a seed throws when ConnectionParameters yields no pairs.
    /// </summary>
    private string FormatConnectionString()
    {
        var parameters = ConnectionParameters.Get(FixtureId, _informativeConnectionArguments, _timeProvider.UtcNow());
        string aggregate = parameters.Select(kv => kv.Key + "=" + kv.Value).Aggregate((s1, s2) => s1 + "&" + s2);
        return $"/{_apiPath}?{aggregate}\r\n\r\n";
    }

    private void RequestResending()
    {
        // Resending starts at the first id the warehouse has not confirmed.
        MessageResendingRequested?.Invoke(this, new FixtureMessageEventArgs(FixtureId, LastConfirmedMessageId + 1));
    }

    private void StartKeepAliveTask()
    {
        // Any previous timer is disposed first, so reauthentication never leaves two keep-alive
        // loops running.
        StopKeepAliveTask();
        _logger.Info("Starting keep-alive task...");
        _keepAliveIntervalAction = IntervalAction.StartNew(_lastMessageSentPollInterval, () =>
        {
            try
            {
                // Ticks do nothing between sessions, so no keep-alive or timeout check runs while
                // unauthenticated.
                if (!Authenticated || !_connection.IsConnected)
                    return;

                var utcNow = _timeProvider.UtcNow();
                // For example, data last received 31 s ago exceeds the 30 s limit and triggers a
                // disconnect; at 29 s the send check runs instead.
                var hasTimedOut = utcNow - lastMessageReceivedTimeStampUtc > _heartbeatTimeout;
                if (hasTimedOut)
                {
                    if (_connection.IsConnected)
                    {
                        // The reason is set before disconnecting so that the Disconnecting handler
                        // sends NoHeartBeat in the disconnect message.
                        _stopReason = LiveStreamStopReason.NoHeartBeat;
                        _connection.Disconnect(false, null);
                    }
                }
                else
                {
                    var lastSent = lastMessageSentDateTimeUtc;
                    var sinceLastSent = utcNow - lastSent;
                    bool shouldSendKeepAlive = sinceLastSent >= _maximumTimeBetweenMessages;
                    if (shouldSendKeepAlive)
                        SendMessage(new KeepAliveMessage());
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure sending keep-alive message.");
            }
        });
    }

    /// <summary>
    /// The field is nulled in finally, so a failed dispose still lets the next StartKeepAliveTask
    /// proceed cleanly.
    /// </summary>
    private void StopKeepAliveTask()
    {
        _logger.Info("Stopping keep-alive task...");
        if (_keepAliveIntervalAction == null)
            return;
        try
        {
            _keepAliveIntervalAction.Dispose();    
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception caught while disposing keep-alive task.");
        }
        finally
        {
            _keepAliveIntervalAction = null;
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
        // Dictionary.Add throws if the same message type is registered twice.
        _messageHandlers.Add(typeof(TMessage), message => handler((TMessage)message));
    }

    private Action<MessageBase> GetResponseHandler(MessageBase message)
    {
        _messageHandlers.TryGetValue(message.GetType(), out Action<MessageBase> handler);
        if (handler == null)
            _logger.Error("Unexpected message received from data warehouse: '{0}'.", message.Type);

        return handler;
    }

    /// <summary>
    /// Acks with id 0 and acks for keep-alive or latency messages change nothing. A gap only logs a
    /// warning. For example, with confirmed 10: ack 11 advances to 11, ack 13 warns and advances to
    /// 13, and ack 9 warns and is ignored.
    /// </summary>
    private void HandleMessage(AckMessage message)
    {
        _logger.Debug("Acknowledgment received from DWH, type: {0}, messageId: {1}, actionId: {2}", message.AckType, message.MessageId, message.ActionNumber);
        
        int acknowledgedSequenceId = message.MessageId;
        int lastConfirmedSequenceId = LastConfirmedMessageId;

        if (acknowledgedSequenceId == 0)
            return;

        if (message.AckType == KeepAlive || message.AckType == LatencyResponse)
            return;

        int messageSequenceDiff = acknowledgedSequenceId - lastConfirmedSequenceId;
        if (messageSequenceDiff != 1)
        {
            _logger.Warn("Possible message sequence synchronization issue. lastSequenceId: {0}, acknowledgedSequenceId: {1}", lastConfirmedSequenceId, acknowledgedSequenceId);
        }

        // due to the fact we might be sending back to DWH messages they already have we need to prevent updating ConfirmedSequenceId with oldIDs
        if (acknowledgedSequenceId <= lastConfirmedSequenceId)
            return;

        LastConfirmedMessageId = acknowledgedSequenceId;
        OnMessageAcknowledged(acknowledgedSequenceId);
    }

    private void OnMessageAcknowledged(int acknowledgedMessageId)
    {
        MessageAcknowledged?.Invoke(this, new FixtureMessageEventArgs(this.FixtureId, acknowledgedMessageId));
    }

    /// <summary>
    /// Ignored before authentication. The reply echoes the request number with the current Unix
    /// time narrowed to int.
    /// </summary>
    private void HandleMessage(LatencyRequest message)
    {
        if (!Authenticated)
            return;

        _logger.Debug("Latency request received from DWH, number: {0}", message.Number);

        var responseMessage = new LatencyResponse
        {
            Number = message.Number,
            Timestamp = (int)_timeProvider.UtcNow().ToUnixTimestamp(),
        };

        SendMessage(responseMessage);
    }

    /// <summary>
    /// InvalidStreamKey stops with the error; the returned task is not awaited. InvalidMessageId
    /// rewinds both counters and asks for a resend; for example, an expected id of 20 sets both to
    /// 19 and resends from 20. The other listed kinds reconnect with a true flag, and an unlisted
    /// kind throws through the data-received handler.
    /// </summary>
    private void HandleMessage(ErrorMessage message)
    {
        _logger.Error("Error received from Stats Engine: {0}", message.Error);

        var error = ErrorMessageParser.ParseError(message.Error);
        var errorKind = error.ErrorKind;

        switch (errorKind)
        {
            case ErrorKind.InvalidStreamKey:
                Disconnect(error);
                break;
            case ErrorKind.InvalidMessageId:
                var invalid = (InvalidMessageIdError) error;
                _logger.Warn("{0} received. Resetting {1} to {2}.", nameof(InvalidMessageIdError), nameof(LastConfirmedMessageId), invalid.ExpectedMessageId - 1);
                LastConfirmedMessageId = invalid.ExpectedMessageId - 1;
                LastSentMessageId = LastConfirmedMessageId;
                RequestResending();
                break;
            case ErrorKind.Unknown:
            case ErrorKind.InvalidSystemClock:
            case ErrorKind.InvalidMessageFormat:
            case ErrorKind.Timeout:
                _logger.Warn("Reconnecting due to {0} error received.", error.ErrorKind);
                _connection.Disconnect(true, error.ErrorMessage);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Unsubscribes from every connection event; clearing Authenticated makes any later
    /// SendMessages call return false.
    /// </summary>
    public void Dispose()
    {
        _logger.Debug("Disposing {0}...", nameof(LiveStreamClient));
        Authenticated = false;
        _connection.DataReceived -= Connection_DataReceived;
        _connection.Connected -= Connection_Connected;
        _connection.Connecting -= Connection_Connecting;
        _connection.Disconnecting -= Connection_Disconnecting;
        _connection.Disconnected -= Connection_Disconnected;
    }
}
