// Plain stand-in of the ably.io package (IO.Ably.Transport): the transport a realtime client
// connects over. Here it is an in-memory link; closing it unasked tells the client, which
// reconnects over a new transport, as it would after a dropped socket.
using System;
using System.Collections.Generic;

namespace IO.Ably.Transport
{
    public enum TransportState
    {
        Initialized,
        Connecting,
        Connected,
        Closing,
        Closed
    }

    public class TransportParams
    {
        public string Environment { get; set; }
        public string ClientId { get; set; }
        public Dictionary<string, object> Parameters { get; set; } = new Dictionary<string, object>();
    }

    public interface ITransport
    {
        TransportState State { get; }

        /// <summary>Raised when the transport closes without the client asking for it.</summary>
        event Action<ITransport> Closed;

        void Connect();

        void Close(bool suppressClosedEvent = true);
    }

    public interface ITransportFactory
    {
        ITransport CreateTransport(TransportParams parameters);
    }

    public class MsWebSocketTransport : ITransport
    {
        public class TransportFactory : ITransportFactory
        {
            public ITransport CreateTransport(TransportParams parameters) => new MsWebSocketTransport(parameters);
        }

        public MsWebSocketTransport(TransportParams parameters)
        {
            Parameters = parameters;
        }

        public TransportParams Parameters { get; }

        public TransportState State { get; private set; } = TransportState.Initialized;

        public event Action<ITransport> Closed;

        public void Connect()
        {
            State = TransportState.Connected;
        }

        public void Close(bool suppressClosedEvent = true)
        {
            if (State == TransportState.Closed)
            {
                return;
            }

            State = TransportState.Closed;
            if (!suppressClosedEvent)
            {
                Closed?.Invoke(this);
            }
        }
    }
}
