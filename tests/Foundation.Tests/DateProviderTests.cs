/*
 * Checks that NtpDateTimeSource shifts its clock by the offset an SNTP server reports. The server
 * is a one-shot responder on loopback port 123 whose clock runs 30 seconds ahead. Parallel runs
 * are turned off for the whole assembly, because its tests bind a fixed UDP port and replace the
 * process-wide date provider.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.DateProviders;
using QuadeTra.DateProviders.Providers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Foundation.Tests
{
    public class DateProviderTests
    {
        [Fact]
        public async Task Ntp_source_shifts_the_clock_by_the_server_offset()
        {
            var skew = TimeSpan.FromSeconds(30);
            using var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123));
            var serving = ServeOnce(server, skew);

            // The server is already listening when the source is created. Awaiting the serving
            // task ensures its single reply has been sent before polling starts.
            using var source = new NtpDateTimeSource("127.0.0.1", TimeSpan.FromHours(1));
            await serving;
            // The offset may be applied some time after the reply arrives, so this polls every 20
            // ms, for about a second at most, until the clock has moved by at least a second.
            for (var i = 0; i < 50 && source.GetUtcNow() - DateTime.UtcNow < TimeSpan.FromSeconds(1); i++)
            {
                await Task.Delay(20);
            }

            var offset = source.GetUtcNow() - DateTime.UtcNow;
            Assert.InRange(offset.TotalSeconds, 29.5, 30.5);
        }

        /// <summary>Answers one SNTP request with a server clock that runs skew ahead.</summary>
        private static async Task ServeOnce(UdpClient server, TimeSpan skew)
        {
            var request = await server.ReceiveAsync().WaitAsync(TimeSpan.FromSeconds(10));
            var reply = new byte[48];
            reply[0] = 0x24; // version 4, mode 4 (server)
            // Copies the request's transmit timestamp into the reply's originate field so the
            // client can match the reply to its request. The receive and transmit fields then both
            // carry the skewed clock.
            Array.Copy(request.Buffer, 40, reply, 24, 8);
            var now = DateTime.UtcNow + skew;
            WriteTimestamp(reply, 32, now);
            WriteTimestamp(reply, 40, now);
            await server.SendAsync(reply, reply.Length, request.RemoteEndPoint);
        }

        private static void WriteTimestamp(byte[] buffer, int offset, DateTime time)
        {
            var ticks = (time - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
            // Whole seconds since 1900 go in the high 32 bits and the fraction of a second in the
            // low 32; half a second, 5,000,000 ticks, gives a fraction of 0x80000000. The leftover
            // ticks are below ten million, so shifting them left by 32 still fits in a long.
            var value = ((ulong)(ticks / TimeSpan.TicksPerSecond) << 32) | (ulong)((ticks % TimeSpan.TicksPerSecond << 32) / TimeSpan.TicksPerSecond);
            for (var i = 0; i < 8; i++)
            {
                // Writes the value most significant byte first.
                buffer[offset + i] = (byte)(value >> (56 - 8 * i));
            }
        }
    }
}
