using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using Serilog;
using Serilog.Context;
using Serilog.Sinks.Graylog;
using Serilog.Sinks.Graylog.Core.Transport;
using Xunit;

namespace DesktopBase.Tests;

public class GraylogTests
{
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // The remote log of the desktop host: each event goes as GELF JSON over HTTP, with the fixture pushed
    // to the global log context and basic authentication.
    [Fact]
    public async Task An_event_is_posted_as_gelf_json_with_the_global_context_properties()
    {
        var port = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/gelf/");
        listener.Start();
        // The sink posts synchronously, so the listener answers on its own task.
        var received = Task.Run(async () =>
        {
            var context = await listener.GetContextAsync();
            using var reader = new StreamReader(context.Request.InputStream);
            var body = await reader.ReadToEndAsync();
            context.Response.Close();
            return (context.Request, Gelf: JsonNode.Parse(body)!);
        });

        using (var logger = new LoggerConfiguration()
                   .Enrich.FromGlobalLogContext()
                   .WriteTo.Graylog(new GraylogSinkOptions
                   {
                       HostnameOrAddress = "127.0.0.1", Port = port, UsernameInHttp = "user", PasswordInHttp = "secret",
                       TransportType = TransportType.Http
                   })
                   .CreateLogger())
        using (GlobalLogContext.PushProperty("FixtureId", "F-1"))
        {
            logger.Warning("Game {GameNumber} started", 7);
        }

        var (request, gelf) = await received.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal("POST", request.HttpMethod);
        Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user:secret")), request.Headers["Authorization"]);
        Assert.Equal("1.1", (string)gelf["version"]!);
        Assert.Equal("Game 7 started", (string)gelf["short_message"]!);
        Assert.Equal(4, (int)gelf["level"]!);
        Assert.Equal(7, (int)gelf["_GameNumber"]!);
        Assert.Equal("F-1", (string)gelf["_FixtureId"]!);
    }
}
