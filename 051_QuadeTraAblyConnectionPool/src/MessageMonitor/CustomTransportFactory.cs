/*
 * Wraps the library's WebSocket transport factory and remembers the transport it created last. The
 * ack queue guardian uses that reference to force a connection's transport closed when too many
 * messages wait for acknowledgement.
 */
using System.Net.WebSockets;
using IO.Ably;
using IO.Ably.Transport;
using MsWebSocketTransport = IO.Ably.Transport.MsWebSocketTransport;

namespace QuadeTra.Ably.ConnectionPool.MessageMonitor
{
    public class CustomTransportFactory : ITransportFactory
    {
        private MsWebSocketTransport.TransportFactory _inner;

        public CustomTransportFactory()
        {
            _inner = new MsWebSocketTransport.TransportFactory();
        }

        public ITransport CreateTransport(IO.Ably.Transport.TransportParams parameters)
        {
            var result = _inner.CreateTransport(parameters) as MsWebSocketTransport;
            LastTransport = result;
            return result;
        }

        public void CloseTransport()
        {
            // Only the most recent transport is reachable, so after a reconnect this closes the
            // new transport; it does nothing if none was created yet.
            LastTransport?.Close(false);
        }

        public IO.Ably.Transport.MsWebSocketTransport LastTransport { get; set; }
    }
}
