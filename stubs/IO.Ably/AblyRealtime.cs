// Plain stand-in of the ably.io package (IO.Ably): the realtime client. It connects in memory (after
// a simulated handshake, so handlers attached right after Connect see the Connected event),
// sends published messages to IO.Ably.Rest.ChannelHistory and acknowledges them. Messages sent and
// not yet acknowledged wait in State.WaitingForAck and are sent again after a reconnect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IO.Ably.Realtime;
using IO.Ably.Rest;
using IO.Ably.Transport;

namespace IO.Ably
{
    public interface IRealtimeClient
    {
        Connection Connection { get; }

        IRealtimeChannels Channels { get; }

        void Connect();

        void Close();
    }

    public class AblyRealtime : IRealtimeClient, IDisposable
    {
        private static readonly TimeSpan Handshake = TimeSpan.FromMilliseconds(100);
        private static readonly TimeSpan RoundTrip = TimeSpan.FromMilliseconds(20);
        private readonly ClientOptions _options;
        private readonly object _sync = new();
        private ITransport _transport;

        public AblyRealtime(ClientOptions options)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            Connection = new Connection(Log);
            Channels = new RealtimeChannels(this);
            if (_options.AutoConnect)
            {
                Connect();
            }
        }

        public Connection Connection { get; }

        public IRealtimeChannels Channels { get; }

        internal RealtimeState State { get; } = new RealtimeState();

        public void Connect()
        {
            ConnectionStateChange change;
            lock (_sync)
            {
                if (Connection.State is ConnectionState.Connecting or ConnectionState.Connected or ConnectionState.Closing)
                {
                    return;
                }

                change = SetState(ConnectionState.Connecting, null);
            }

            Connection.Emit(change);
            _ = Task.Run(CompleteConnectAsync);
        }

        private async Task CompleteConnectAsync()
        {
            await Task.Delay(Handshake);
            ErrorInfo authError = null;
            if (_options.AuthCallback != null)
            {
                try
                {
                    var token = await _options.AuthCallback(new TokenParams { ClientId = _options.ClientId });
                    // A TokenRequest result counts as no token here, while Ably exchanges one for
                    // a token; a token that is accepted is never checked or used to authenticate.
                    if (token is not (TokenDetails { Token: not null } or string))
                    {
                        authError = new ErrorInfo("The auth callback gave no token", 80019);
                    }
                }
                catch (Exception e)
                {
                    authError = new ErrorInfo("The auth callback failed: " + e.Message, 80019, null, e);
                }
            }

            ConnectionStateChange change;
            List<PendingMessage> toSend = null;
            lock (_sync)
            {
                if (Connection.State != ConnectionState.Connecting)
                {
                    return;
                }

                if (authError != null)
                {
                    // After an auth failure the connection stays Disconnected and no retry is
                    // scheduled here, while Ably retries a disconnected connection by itself.
                    change = SetState(ConnectionState.Disconnected, authError);
                }
                else
                {
                    _transport = (_options.TransportFactory ?? new MsWebSocketTransport.TransportFactory()).CreateTransport(new TransportParams
                    {
                        Environment = _options.Environment,
                        ClientId = _options.ClientId,
                        Parameters = new Dictionary<string, object>(_options.TransportParams ?? new Dictionary<string, object>())
                    });
                    _transport.Closed += OnTransportClosed;
                    _transport.Connect();
                    // The id is made locally and kept across reconnects here, while in Ably the
                    // service assigns it.
                    Connection.Id ??= Guid.NewGuid().ToString("N").Substring(0, 12);
                    change = SetState(ConnectionState.Connected, null);

                    // Messages queued while connecting and those left unacknowledged by a dropped
                    // transport are sent now, in their original order.
                    toSend = State.WaitingForAck.Concat(State.Queued).ToList();
                    State.WaitingForAck.Clear();
                    State.Queued.Clear();
                    State.WaitingForAck.AddRange(toSend);
                }
            }

            Connection.Emit(change);
            toSend?.ForEach(p => _ = AcknowledgeAsync(p));
        }

        private void OnTransportClosed(ITransport transport)
        {
            ConnectionStateChange change;
            lock (_sync)
            {
                if (transport != _transport || Connection.State != ConnectionState.Connected)
                {
                    return;
                }

                change = SetState(ConnectionState.Disconnected, new ErrorInfo("The transport was closed", 80003));
            }

            Connection.Emit(change);
            // This reconnects after 20 ms, while Ably waits for the disconnected retry timeout in
            // ClientOptions, 15 seconds by default.
            _ = Task.Delay(RoundTrip).ContinueWith(_ => Connect());
        }

        public void Close()
        {
            var changes = new List<ConnectionStateChange>();
            List<PendingMessage> failed;
            lock (_sync)
            {
                if (Connection.State is ConnectionState.Closing or ConnectionState.Closed or ConnectionState.Failed)
                {
                    return;
                }

                changes.Add(SetState(ConnectionState.Closing, null));
                _transport?.Close();
                changes.Add(SetState(ConnectionState.Closed, null));
                failed = State.WaitingForAck.Concat(State.Queued).ToList();
                State.WaitingForAck.Clear();
                State.Queued.Clear();
            }

            changes.ForEach(Connection.Emit);
            failed.ForEach(p => p.Callback(false, new ErrorInfo("The connection was closed", 80017)));
        }

        public void Dispose()
        {
            Close();
        }

        internal void Send(string channelName, Message message, Action<bool, ErrorInfo> callback)
        {
            var pending = new PendingMessage(channelName, message, callback);
            lock (_sync)
            {
                switch (Connection.State)
                {
                    case ConnectionState.Connected:
                        State.WaitingForAck.Add(pending);
                        _ = AcknowledgeAsync(pending);
                        return;
                    case ConnectionState.Initialized or ConnectionState.Connecting or ConnectionState.Disconnected when _options.QueueMessages:
                        State.Queued.Add(pending);
                        return;
                }
            }

            var error = new ErrorInfo($"The connection is {Connection.State}, so the message cannot be sent", 80000);
            _ = Task.Run(() => callback(false, error));
        }

        private async Task AcknowledgeAsync(PendingMessage pending)
        {
            await Task.Delay(RoundTrip);
            lock (_sync)
            {
                // A message sent over a transport that dropped stays waiting until the reconnect.
                if (Connection.State != ConnectionState.Connected || !State.WaitingForAck.Remove(pending))
                {
                    return;
                }

                pending.Message.ConnectionId = Connection.Id;
                pending.Message.ClientId ??= _options.ClientId;
                pending.Message.Timestamp = DateTimeOffset.UtcNow;
                ChannelHistory.Add(pending.Channel, pending.Message);
            }

            pending.Callback(true, null);
        }

        private ConnectionStateChange SetState(ConnectionState state, ErrorInfo reason)
        {
            var change = new ConnectionStateChange((ConnectionEvent)Enum.Parse(typeof(ConnectionEvent), state.ToString()), Connection.State, state, reason);
            Connection.State = state;
            Connection.ErrorReason = reason;
            Log(reason == null ? LogLevel.Debug : LogLevel.Warning, $"Connection {Connection.Id}: {change.Previous} -> {state} {reason}");
            return change;
        }

        private void Log(LogLevel level, string message)
        {
            if (level != LogLevel.None && level >= _options.LogLevel)
            {
                _options.LogHandler?.LogEvent(level, message);
            }
        }
    }

    internal class RealtimeState
    {
        /// <summary>Messages sent and not yet acknowledged by the service.</summary>
        public readonly List<PendingMessage> WaitingForAck = new();

        /// <summary>Messages published before the connection was up (ClientOptions.QueueMessages).</summary>
        public readonly List<PendingMessage> Queued = new();
    }

    internal record PendingMessage(string Channel, Message Message, Action<bool, ErrorInfo> Callback);
}
