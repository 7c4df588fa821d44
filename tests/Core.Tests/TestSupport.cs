/*
 * Shared helpers for the core tests. One is a clock moved by hand, installed as the
 * DateTimeProvider source for as long as it lives. The other is a loopback HTTP server that
 * records every request and answers through a replaceable function. Both undo their effect when
 * disposed, and the assembly attribute makes the tests run one after another.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using QuadeTra.DateProviders;
using QuadeTra.DateProviders.Providers;

// The instrumentation and the clock are process-wide statics: the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests;

/// <summary>A clock the tests move by hand, put behind DateTimeProvider through its InjectableDateTimeSource.</summary>
internal sealed class ManualClock : IDisposable
{
    /// <summary>
    /// The lambda reads this field on every call, so assigning Now later moves the provider's time
    /// without installing the source again.
    /// </summary>
    public DateTime Now = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);

    public ManualClock() => DateTimeProvider.SetSource(new InjectableDateTimeSource(() => Now));

    public void Dispose() => DateTimeProvider.Reset();
}

/// <summary>A local HTTP server that records each request and answers with the given function.</summary>
internal sealed class RecordingHttpServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    public readonly List<(string Method, string PathAndQuery, string Body)> Requests = new();
    /// <summary>
    /// Replaced by tests before requests arrive. It receives only the path and query, and defaults
    /// to a 204 with an empty body.
    /// </summary>
    public Func<string, (int Status, string Body)> Answer = _ => (204, "");
    public string Url { get; }

    public RecordingHttpServer()
    {
        Url = $"http://127.0.0.1:{FreeTcpPort()}/";
        listener.Prefixes.Add(Url);
        listener.Start();
        // The loop runs on the thread pool. It ends when closing the listener in Dispose makes the
        // pending wait fail.
        Task.Run(Loop);
    }

    private async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); } catch { return; }
            var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var pathAndQuery = context.Request.Url!.PathAndQuery;
            // Locked because WaitFor and the tests read the list from other threads. The request
            // is recorded before Answer runs, so it is kept even if Answer throws.
            lock (Requests) Requests.Add((context.Request.HttpMethod, pathAndQuery, body));
            var (status, answer) = Answer(pathAndQuery);
            context.Response.StatusCode = status;
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    /// <summary>
    /// Polls every 20 ms for up to 10 s and returns a copy. The copy can be shorter than count if
    /// the deadline passes first.
    /// </summary>
    public List<(string Method, string PathAndQuery, string Body)> WaitFor(int count)
    {
        var deadline = DateTime.UtcNow.AddSeconds(10);
        while (DateTime.UtcNow < deadline)
        {
            lock (Requests) if (Requests.Count >= count) return Requests.ToList();
            Thread.Sleep(20);
        }
        lock (Requests) return Requests.ToList();
    }

    private static int FreeTcpPort()
    {
        // Port 0 lets the operating system pick a free port. The probe is stopped at once so
        // HttpListener can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose() => listener.Close();
}
