// Replacement of the GuerrillaNtp package (not served by any registry): the members that
// QuadeTra.DateProviders calls. An SNTP (RFC 4330) client request over UDP port 123.
using System;
using System.Net;
using System.Net.Sockets;

namespace GuerrillaNtp
{
    public class NtpClient : IDisposable
    {
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly Socket socket;

        public NtpClient(IPAddress address)
        {
            // The port is fixed at 123 here, while GuerrillaNtp's client also takes the port as an
            // argument.
            this.socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp) { ReceiveTimeout = 1000 };
            this.socket.Connect(new IPEndPoint(address, 123));
        }

        /// <summary>The time to add to the local clock to get the server's: ((T2 - T1) + (T3 - T4)) / 2.</summary>
        public TimeSpan GetCorrectionOffset()
        {
            var request = new byte[48];
            request[0] = 0x23; // LI 0, version 4, mode 3 (client)
            var originate = DateTime.UtcNow;
            WriteTimestamp(request, 40, originate);
            this.socket.Send(request);

            var reply = new byte[160];
            var length = this.socket.Receive(reply);
            var destination = DateTime.UtcNow;
            if (length < 48 || (reply[0] & 0x07) != 4)
            {
                throw new InvalidOperationException("The NTP server sent no valid server reply.");
            }

            var receive = ReadTimestamp(reply, 32);
            var transmit = ReadTimestamp(reply, 40);
            return TimeSpan.FromTicks(((receive - originate) + (transmit - destination)).Ticks / 2);
        }

        private static DateTime ReadTimestamp(byte[] buffer, int offset)
        {
            ulong seconds = (ulong)buffer[offset] << 24 | (ulong)buffer[offset + 1] << 16 | (ulong)buffer[offset + 2] << 8 | buffer[offset + 3];
            ulong fraction = (ulong)buffer[offset + 4] << 24 | (ulong)buffer[offset + 5] << 16 | (ulong)buffer[offset + 6] << 8 | buffer[offset + 7];
            return Epoch.AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)(fraction * TimeSpan.TicksPerSecond >> 32));
        }

        private static void WriteTimestamp(byte[] buffer, int offset, DateTime time)
        {
            var ticks = (time - Epoch).Ticks;
            var seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            var fraction = (ulong)(ticks % TimeSpan.TicksPerSecond << 32) / TimeSpan.TicksPerSecond;
            for (var i = 0; i < 4; i++)
            {
                buffer[offset + i] = (byte)(seconds >> 24 - 8 * i);
                buffer[offset + 4 + i] = (byte)(fraction >> 24 - 8 * i);
            }
        }

        public void Dispose()
        {
            this.socket.Dispose();
        }
    }
}
