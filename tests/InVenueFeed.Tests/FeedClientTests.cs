/*
 * Tests the feed client over real loopback TCP sockets, with the test playing the feed's side. The
 * client connects, sends its parameters request as one line, and reads CRLF-terminated serialized
 * messages. One test puts an InVenueFeedListener in front and takes its accepted socket through
 * SocketCapturingFactory; the others accept with a plain TcpListener. They check the request and a
 * decoded reply, a UTF-8 character split across two reads, reconnection after the feed closes its
 * send side, and an in-arena client that starts again after a stop with no stored connection.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using Xunit;
using InArena = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.InputConnections;
using InArenaBasketballFeedClient = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed.BasketballFeedClient;
using InArenaSportType = QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.SportType;

namespace InVenueFeed.Tests;

public class FeedClientTests
{
    /// <summary>
    /// Caps every awaited step, so a client that never connects or never raises an event fails the
    /// test within ten seconds instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task FeedClient_SendsItsRequestAndReceivesMessageFromListenerOnLoopback()
    {
        // StartListenerAsync takes a concrete port number, so one is picked ahead of time rather
        // than binding to port 0.
        var port = GetFreePort();
        var serializer = new BasketballMessageSerializer();
        var factory = new SocketCapturingFactory();
        // The factory only records the accepted socket, so the test itself reads the request from
        // it and writes the reply.
        var listener = new InVenueFeedListener(factory, 10);
        var started = new TaskCompletionSource();
        var stopped = new TaskCompletionSource<InVenueFeedListenerStopReason>();
        // TrySetResult rather than SetResult, so a second Started or Stopped event cannot throw
        // inside the listener.
        listener.Started += (_, _) => started.TrySetResult();
        listener.Stopped += (_, e) => stopped.TrySetResult(e.Reason);
        // This call is not awaited; readiness is signalled by the Started event awaited on the
        // next line.
        listener.StartListenerAsync(port);
        await started.Task.WaitAsync(Timeout);

        var received = new TaskCompletionSource<MessageBase>();
        var client = new FeedClientWithRequest(new LoopbackConnection(port), serializer, ParametersMessage.CreateDefault());
        client.MessageReceived += (_, m) => received.TrySetResult(m);
        client.Start();

        // ownsSocket: true makes disposing the stream also close the accepted socket at the end of
        // the test.
        using var stream = new NetworkStream(await factory.Accepted.Task.WaitAsync(Timeout), ownsSocket: true);
        // The client's request is one line, and ReadLineAsync returns it without the line
        // terminator, ready for Deserialize.
        var request = await new StreamReader(stream).ReadLineAsync().WaitAsync(Timeout);
        // The trailing "\r\n" ends the message, which the client needs before it decodes and
        // raises MessageReceived.
        var bytes = Encoding.UTF8.GetBytes(serializer.Serialize(new StatusMessage { Clock = "05:00" }) + "\r\n");
        await stream.WriteAsync(bytes);
        var message = await received.Task.WaitAsync(Timeout);

        // The default parameters request names eight message types, the same eight that
        // SerializerTests lists by wire name.
        Assert.Equal(8, Assert.IsType<ParametersMessage>(serializer.Deserialize(request)).Types.Length);
        Assert.Equal("05:00", Assert.IsType<StatusMessage>(message).Clock);
        Assert.Equal(FeedClientStatus.Running, client.Status);
        Assert.True(listener.IsListening);

        client.Stop();
        listener.StopListener();
        // A stop through StopListener is reported with the reason User.
        Assert.Equal(InVenueFeedListenerStopReason.User, await stopped.Task.WaitAsync(Timeout));
        Assert.Equal(FeedClientStatus.Stopped, client.Status);
        Assert.False(listener.IsListening);
    }

    [Fact]
    public async Task FeedClient_ReadsANameWhoseCharacterIsSplitBetweenTwoReads()
    {
        // Port 0 lets the operating system choose a free port, which is read back from
        // LocalEndpoint for the client.
        var feed = new TcpListener(IPAddress.Loopback, 0);
        feed.Start();
        var serializer = new BasketballMessageSerializer();
        var received = new TaskCompletionSource<MessageBase>();
        var client = new FeedClientWithRequest(new LoopbackConnection(((IPEndPoint)feed.LocalEndpoint).Port), serializer, ParametersMessage.CreateDefault());
        client.MessageReceived += (_, m) => received.TrySetResult(m);
        client.Start();

        using var stream = new NetworkStream(await feed.AcceptSocketAsync().WaitAsync(Timeout), ownsSocket: true);
        // The request line is read and ignored; it only has to be consumed before the reply is
        // written.
        await new StreamReader(stream).ReadLineAsync().WaitAsync(Timeout);
        var officials = new OfficialsMessage { Referee1 = new OfficialsMessageOfficial { FamilyName = "Šarić" } };
        var bytes = Encoding.UTF8.GetBytes(serializer.Serialize(officials) + "\r\n");
        // 0xC5 is the first byte of the two-byte UTF-8 form of 'Š', so cut lands just after it and
        // the first write ends in the middle of that character.
        var cut = Array.IndexOf(bytes, (byte)0xC5) + 1;
        await stream.WriteAsync(bytes.AsMemory(0, cut));
        // The pause makes it likely that the two halves arrive in separate reads on the client.
        await Task.Delay(500);
        await stream.WriteAsync(bytes.AsMemory(cut));

        // The name comes back intact only if the client holds the dangling lead byte until the
        // rest of the character arrives.
        Assert.Equal("Šarić", Assert.IsType<OfficialsMessage>(await received.Task.WaitAsync(Timeout)).Referee1.FamilyName);
        client.Stop();
        feed.Stop();
    }

    [Fact]
    public async Task FeedClient_ReconnectsWhenTheFeedClosesTheConnection()
    {
        var feed = new TcpListener(IPAddress.Loopback, 0);
        feed.Start();
        var client = new FeedClientWithRequest(new LoopbackConnection(((IPEndPoint)feed.LocalEndpoint).Port),
            new BasketballMessageSerializer(), ParametersMessage.CreateDefault());
        client.Start();

        using var first = await feed.AcceptSocketAsync().WaitAsync(Timeout);
        // Waiting for the request shows the client is connected and has written before the feed
        // closes on it.
        await first.ReceiveAsync(new byte[4096]).WaitAsync(Timeout);
        // Shutting down the send side gives the client end of stream; the test passes only if the
        // client then opens a second connection within Timeout.
        first.Shutdown(SocketShutdown.Send);
        using var second = await feed.AcceptSocketAsync().WaitAsync(Timeout);

        client.Stop();
        feed.Stop();
    }

    [Fact]
    public async Task InArenaFeedClient_StartsAgainAfterBeingStoppedWithoutAConnection()
    {
        // The connection repository stores its data in this fresh temp folder, which starts with
        // no stored connection.
        var folder = Directory.CreateTempSubdirectory("feed-").FullName;
        var connections = new InArena.InputConnectionRepository(folder);
        var client = new InArenaBasketballFeedClient(connections);
        client.Start();
        // Start and Stop run while no connection is stored.
        client.Stop();

        var feed = new TcpListener(IPAddress.Loopback, 0);
        feed.Start();
        // The connection is stored only after the stop, so the next Start must read it and
        // connect; the test passes when that connection is accepted.
        connections.Store(new InArena.InputConnection
        {
            SportType = InArenaSportType.Basketball, IpAddress = "127.0.0.1", Port = ((IPEndPoint)feed.LocalEndpoint).Port
        });
        client.Start();
        using var accepted = await feed.AcceptSocketAsync().WaitAsync(Timeout);

        client.Stop();
        feed.Stop();
        // Recursive delete, because the repository may have written files into the folder.
        Directory.Delete(folder, true);
    }

    private static int GetFreePort()
    {
        // Binding to port 0 makes the operating system choose a free port; the probe is then
        // stopped so the listener can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private sealed class LoopbackConnection(int port) : IInputConnectionProvider
    {
        public InputConnection GetConnection() => new() { IpAddress = "127.0.0.1", Port = port };
    }

    /// <summary>Hands the accepted socket to the test, which plays the feed's side.</summary>
    private sealed class SocketCapturingFactory : IInVenueFeedClientFactory
    {
        public TaskCompletionSource<Socket> Accepted { get; } = new();

        public IInVenueFeedClient CreateInVenueFeedClient(Socket socket)
        {
            // TrySetResult keeps the first accepted socket if the listener accepts more than one.
            Accepted.TrySetResult(socket);
            return null;
        }
    }
}
