/*
 * Local HTTP server for the service tests. The constructor picks a free loopback port, starts an
 * HttpListener there and runs a serve loop on the thread pool. For each request the loop reads the
 * body, records the method, path and body, and writes back the status, body and optional ETag
 * returned by the supplied function. Disposing closes the listener, which ends the loop.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Services.Tests;

/// <summary>An HTTP listener on 127.0.0.1 that answers each request through the given function and records what it got.</summary>
internal sealed class LocalHttpServer : IDisposable
{
    private readonly HttpListener _listener = new();
    /// <summary>
    /// Takes the request and its already-read body bytes, and returns the status, body and ETag to
    /// send.
    /// </summary>
    private readonly Func<HttpListenerRequest, byte[], (int Status, byte[] Body, string? ETag)> _answer;

    public List<(string Method, string Path, byte[] Body)> Requests { get; } = new();

    public Uri BaseUri { get; }

    public LocalHttpServer(Func<HttpListenerRequest, byte[], (int, byte[], string?)> answer)
    {
        _answer = answer;
        // HttpListener prefixes must end with "/", and Uri.ToString keeps the trailing slash.
        BaseUri = new Uri($"http://127.0.0.1:{FreePort()}/");
        _listener.Prefixes.Add(BaseUri.ToString());
        _listener.Start();
        // Serve runs in the background; the constructor returns as soon as the listener has
        // started.
        _ = Task.Run(Serve);
    }

    public static int FreePort()
    {
        // Port 0 lets the operating system choose a free port, and stopping the probe releases
        // that port for the listener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static (int, byte[], string?) Text(int status, string body) => (status, Encoding.UTF8.GetBytes(body), null);

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            // Closing the listener in Dispose makes GetContextAsync throw, which ends the loop.
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }

            using var body = new MemoryStream();
            await context.Request.InputStream.CopyToAsync(body);
            // The serve loop adds to the list, and the lock serializes those adds.
            lock (Requests)
            {
                Requests.Add((context.Request.HttpMethod, context.Request.Url!.AbsolutePath, body.ToArray()));
            }

            // Requests are handled one at a time: the next context is not accepted until this
            // response is closed.
            var (status, answer, eTag) = _answer(context.Request, body.ToArray());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            if (eTag != null)
            {
                context.Response.Headers["ETag"] = eTag;
            }

            await context.Response.OutputStream.WriteAsync(answer);
            context.Response.Close();
        }
    }

    public void Dispose() => _listener.Close();
}

internal sealed class PlainHttpClientFactory : IHttpClientFactory
{
    /// <summary>
    /// Returns a new HttpClient for any name, with no pooling or named settings.
    /// </summary>
    public HttpClient CreateClient(string name) => new();
}
