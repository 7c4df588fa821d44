/*
 * Sends each buffer as one UDP datagram to the configured host and port through a single
 * UdpClient.
 */
using System.Net.Sockets;
using System.Threading;

namespace QuadeTra.LiveStats.Instrumentation.StatsD.Transports
{
    internal class StatsDUdpTransport : IStatsDTransport
    {
        private readonly UdpClient udpClient;

        public string Hostname { get; }
        public int Port { get; }

        public StatsDUdpTransport(string hostname, int port)
        {
            Hostname = hostname;
            Port = port;

            this.udpClient = new UdpClient();
        }

        public void SendBytes(byte[] buffer, CancellationToken cancellationToken)
        {
            // Blocks until the send finishes. Cancellation ends the wait with
            // OperationCanceledException but does not stop the send itself.
            this.udpClient.SendAsync(buffer, buffer.Length, Hostname, Port).Wait(cancellationToken);
        }

        public void Dispose()
        {
            udpClient.Dispose();
        }
    }
}
