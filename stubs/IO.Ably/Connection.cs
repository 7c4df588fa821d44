// Plain stand-in of the ably.io package (IO.Ably.Realtime): connection states, state-change events
// and their handlers.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IO.Ably.Realtime
{
    public enum ConnectionState
    {
        Initialized,
        Connecting,
        Connected,
        Disconnected,
        Suspended,
        Closing,
        Closed,
        Failed
    }

    public enum ConnectionEvent
    {
        Initialized,
        Connecting,
        Connected,
        Disconnected,
        Suspended,
        Closing,
        Closed,
        Failed,
        Update
    }

    public class ConnectionStateChange : EventArgs
    {
        public ConnectionStateChange(ConnectionEvent @event, ConnectionState previous, ConnectionState current, ErrorInfo reason = null)
        {
            Event = @event;
            Previous = previous;
            Current = current;
            Reason = reason;
        }

        public ConnectionEvent Event { get; }
        public ConnectionState Previous { get; }
        public ConnectionState Current { get; }
        public ErrorInfo Reason { get; }
        public bool HasError => Reason != null;
    }

    /// <summary>
    /// There is no Off or Once here, so handlers cannot be removed, unlike in the real Connection.
    /// </summary>
    public class Connection
    {
        private readonly List<(ConnectionEvent? Event, Func<ConnectionStateChange, Task> Handler)> _handlers = new();
        private readonly Action<LogLevel, string> _log;

        internal Connection(Action<LogLevel, string> log)
        {
            _log = log;
        }

        public string Id { get; internal set; }

        public ConnectionState State { get; internal set; } = ConnectionState.Initialized;

        public ErrorInfo ErrorReason { get; internal set; }

        /// <summary>Every state change.</summary>
        public void On(Action<ConnectionStateChange> handler) => Add(null, Wrap(handler));

        public void On(ConnectionEvent @event, Action<ConnectionStateChange> handler) => Add(@event, Wrap(handler));

        public void On(ConnectionEvent @event, Func<ConnectionStateChange, Task> handler) => Add(@event, handler);

        private static Func<ConnectionStateChange, Task> Wrap(Action<ConnectionStateChange> handler) =>
            change =>
            {
                handler(change);
                return Task.CompletedTask;
            };

        private void Add(ConnectionEvent? @event, Func<ConnectionStateChange, Task> handler)
        {
            lock (_handlers)
            {
                _handlers.Add((@event, handler));
            }
        }

        internal void Emit(ConnectionStateChange change)
        {
            List<(ConnectionEvent? Event, Func<ConnectionStateChange, Task> Handler)> handlers;
            lock (_handlers)
            {
                handlers = new(_handlers);
            }

            foreach (var (@event, handler) in handlers)
            {
                if (@event != null && @event != change.Event)
                {
                    continue;
                }

                try
                {
                    handler(change)?.ContinueWith(t => _log(LogLevel.Error, "Connection state handler failed: " + t.Exception?.GetBaseException().Message),
                        TaskContinuationOptions.OnlyOnFaulted);
                }
                catch (Exception e)
                {
                    _log(LogLevel.Error, "Connection state handler failed: " + e.Message);
                }
            }
        }
    }
}
