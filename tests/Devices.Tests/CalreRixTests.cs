/*
 * Drives the scoreboard library against one TcpListener that plays every server role on a single
 * port. After signing in, the library either connects back to send a scoreboard frame, or asks for
 * the bot server address, connects and receives framed data. The server side runs as a task beside
 * the library calls. Socket reads and accepts are capped at 10 seconds, so a stalled exchange
 * fails instead of hanging.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using CalreRix;
using CalreRix.Configuration;
using Xunit;

namespace Devices.Tests;

public class CalreRixTests
{
    // The sign-in reply: field 1 success, 2 admin, 3 token, 10 super user, 12 the bots allowed.
    private const string SignInReply = "|1|0|TOKEN|4|5|6|7|8|9|1|11|7,8";

    /// <summary>
    /// Reads until at least the given number of bytes has arrived or the peer closes. With the
    /// default of 1, it returns whatever the first read brings.
    /// </summary>
    private static async Task<string> ReadText(NetworkStream stream, int atLeast = 1)
    {
        var bytes = new List<byte>();
        var buffer = new byte[1024];
        while (bytes.Count < atLeast)
        {
            var read = await stream.ReadAsync(buffer).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
            if (read == 0) break;
            bytes.AddRange(buffer.Take(read));
        }
        return Encoding.UTF8.GetString(bytes.ToArray());
    }

    private static async Task SignIn(TcpListener listener)
    {
        using var client = await listener.AcceptTcpClientAsync();
        var stream = client.GetStream();
        Assert.Equal("GT user user-token", await ReadText(stream));
        await stream.WriteAsync(Encoding.UTF8.GetBytes(SignInReply));
    }

    /// <summary>
    /// Bot 7 and the listener's port go into the configuration. A 100 ms retry delay keeps
    /// reconnects quick.
    /// </summary>
    private static (TcpListener, ZalviMex) Start()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var configuration = new LibraryConfiguration(new Authentication("user", "user-token"),
            new ServerConfiguration("127.0.0.1", CommandType.SBData, 7, port) { RetryConnectionDelay = 100 });
        return (listener, new ZalviMex(configuration));
    }

    [Fact]
    public async Task SignsInAndSendsScoreboardFrames()
    {
        var (listener, library) = Start();
        using var _ = library;
        // Started before InitializeLibrary so the accept is waiting when the library connects. It
        // is awaited afterwards so its assertions surface in the test.
        var server = SignIn(listener);

        Assert.True(await library.InitializeLibrary());
        await server;
        Assert.False(library.GetIsAdmin);
        Assert.True(library.GetIsSuperUser);
        Assert.Equal(new[] { "7", "8" }, library.ValidBots);

        library.SendData(SportType.Basketball);
        using var client = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10));
        // Reads at least 9 + 1 + 151 = 161 bytes, the bot prefix plus one byte plus a full frame.
        var received = await ReadText(client.GetStream(), "BOT00007|".Length + 1 + 151);
        library.Disconnect();
        listener.Stop();

        Assert.StartsWith("BOT00007|ZalvimexAPI Ver ", received);
        // The frame is everything after "~TOKEN", the token from the sign-in reply. It must be the
        // full 151 characters and match the Frames layout.
        var frame = received.Substring(received.IndexOf("~TOKEN", StringComparison.Ordinal) + "~TOKEN".Length);
        Assert.Equal(151, frame.Length);
        Assert.StartsWith("03", frame);
        Assert.EndsWith("\n", frame);
    }

    [Fact]
    public async Task FindsTheBotServerAndReceivesFramedData()
    {
        var (listener, library) = Start();
        using var _ = library;
        var frames = new List<string>();
        library.OnData.Subscribe(frames.Add);
        var server = Task.Run(async () =>
        {
            await SignIn(listener);
            using (var lookup = await listener.AcceptTcpClientAsync())
            {
                // The lookup names the bot as a five-digit number, and the reply is the bot server
                // address ended by CRLF.
                Assert.Equal("FB00007", await ReadText(lookup.GetStream()));
                await lookup.GetStream().WriteAsync(Encoding.UTF8.GetBytes("127.0.0.1\r\n"));
            }
            using var bot = await listener.AcceptTcpClientAsync();
            // The bot server receives a start command carrying the bot number and the token from
            // sign-in.
            Assert.Equal("ST00007000000~TOKEN", await ReadText(bot.GetStream()));
            // One frame split over two writes, then stray bytes before the next start marker.
            var frame = Frames.Basketball(clockStatus: 'R', shotClockStatus: 'S');
            await bot.GetStream().WriteAsync(Encoding.UTF8.GetBytes("\u0002" + frame[..60]));
            await Task.Delay(50);
            await bot.GetStream().WriteAsync(Encoding.UTF8.GetBytes(frame[60..] + "\u0003xx"));
            // Gives the library time to parse before the task ends and Disconnect follows.
            await Task.Delay(1000);
        });

        Assert.True(await library.InitializeLibrary());
        library.ReceiveData();
        await server.WaitAsync(TimeSpan.FromSeconds(15));
        library.Disconnect();
        listener.Stop();

        var data = Assert.Single(frames);
        Assert.Equal(Frames.Basketball(clockStatus: 'R', shotClockStatus: 'S'), data);
    }
}
