/*
 * Checks that SocketConnection turns a TCP byte stream into frames that end at CRLF, even when a
 * frame arrives in two writes. Each test opens a loopback listener on a free port and starts a
 * connection to it. It then accepts the socket and writes the bytes in two parts with a pause
 * between. The frames are taken from a blocking collection that the DataReceived handler fills.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using Xunit;

namespace Services.Tests;

public class LiveStreamTests
{
    [Fact]
    public async Task Socket_connection_reads_frames_split_across_packets()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 makes the system choose a free port, and the chosen port is read back here for
        // the client.
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // A BlockingCollection lets the test wait for raised frames with a timeout instead of
        // polling.
        var received = new BlockingCollection<string>();

        using var connection = new SocketConnection("127.0.0.1", port, TimeProvider.System);
        connection.DataReceived += (_, e) => received.Add(e.Data);
        // The handler is attached before Start, so no frame can be raised before someone is
        // listening.
        connection.Start();

        // WaitAsync caps the accept at 20 seconds, so a connection that never dials fails the test
        // instead of hanging it.
        using var server = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(20));
        var stream = server.GetStream();
        await stream.WriteAsync(Encoding.UTF8.GetBytes("{\"a\":1}\r\n{\"b\":"));
        await stream.FlushAsync();
        // The pause makes it likely that the second write is read separately, which leaves half of
        // the second frame buffered in the meantime.
        await Task.Delay(200);
        await stream.WriteAsync(Encoding.UTF8.GetBytes("2}\r\n"));

        Assert.True(received.TryTake(out var first, TimeSpan.FromSeconds(10)));
        Assert.True(received.TryTake(out var second, TimeSpan.FromSeconds(10)));
        // The first chunk holds one whole frame plus the start of the next, which must wait for
        // "2}\r\n". Frames come out without their CRLF.
        Assert.Equal(("{\"a\":1}", "{\"b\":2}"), (first, second));
        listener.Stop();
    }

    [Fact]
    public async Task Socket_connection_rejoins_a_frame_cut_right_after_an_inner_brace()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var received = new BlockingCollection<string>();

        using var connection = new SocketConnection("127.0.0.1", port, TimeProvider.System);
        connection.DataReceived += (_, e) => received.Add(e.Data);
        connection.Start();

        using var server = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(20));
        var stream = server.GetStream();
        // The cut falls right after the inner object's closing brace with no CRLF yet, so the only
        // expected result is a single frame that joins both chunks.
        await stream.WriteAsync(Encoding.UTF8.GetBytes("{\"message\":{\"a\":1}"));
        await stream.FlushAsync();
        await Task.Delay(200);
        await stream.WriteAsync(Encoding.UTF8.GetBytes(",\"b\":2}\r\n"));

        Assert.True(received.TryTake(out var message, TimeSpan.FromSeconds(10)));
        Assert.Equal("{\"message\":{\"a\":1},\"b\":2}", message);
        listener.Stop();
    }
}
