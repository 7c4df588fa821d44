using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BasketballServers.Tests;

/// <summary>A basketball server started through its own Program on a free port, with its profile in a temporary folder.</summary>
public abstract class ServerTestsBase<TApplication> : IAsyncLifetime
{
    private readonly string _profile = Directory.CreateTempSubdirectory("basketball-server-").FullName;
    private readonly StringWriter _output = new();
    private Process _server;

    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        var port = FreePort();
        Url = $"http://localhost:{port}/";
        // Remote services (licence server, webapi, EULA, updates) point at a closed local port: they fail as unreachable.
        var closed = $"http://127.0.0.1:{FreePort()}/";
        var config = Directory.CreateDirectory(Path.Combine(_profile, "TEST", "config")).FullName;
        File.WriteAllText(Path.Combine(config, "config.json"), new JObject
        {
            ["localStoragePassword"] = "server-tests",
            ["licensingBaseUrl"] = closed,
            ["eulaContentUrl"] = closed,
            ["eulaHashUrl"] = closed,
            ["autoUpdaterServiceBaseUrl"] = closed,
            ["autoUpdaterBootstrapperUrl"] = closed,
            ["releaseNotesServiceUrl"] = closed,
            ["dataWareHouseRestServiceHost"] = closed,
            ["dataWareHousePreMatchServiceHost"] = closed,
            ["dataWareHouseLiveStreamServiceHost"] = "127.0.0.1"
        }.ToString());

        var program = typeof(TApplication).Assembly.Location;
        _server = new Process
        {
            StartInfo = new ProcessStartInfo("dotnet")
            {
                ArgumentList = { program, "--test", "--webHostPort", port.ToString(), "-f", _profile },
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            }
        };
        _server.OutputDataReceived += (_, e) => { lock (_output) _output.WriteLine(e.Data); };
        _server.ErrorDataReceived += (_, e) => { lock (_output) _output.WriteLine(e.Data); };
        _server.Start();
        _server.BeginOutputReadLine();
        _server.BeginErrorReadLine();

        using var http = new HttpClient();
        for (var deadline = DateTime.UtcNow.AddSeconds(60); ; await Task.Delay(250))
        {
            Assert.False(_server.HasExited, "The server stopped during its start:\n" + Output());
            try { await http.GetAsync(Url); return; }
            catch (HttpRequestException) when (DateTime.UtcNow < deadline) { }
        }
    }

    public Task DisposeAsync()
    {
        if (!_server.HasExited) _server.Kill(true);
        _server.Dispose();
        return Task.CompletedTask;
    }

    protected string Output() { lock (_output) return _output.ToString(); }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    protected async Task<HubConnection> Connect(string hub)
    {
        var connection = new HubConnectionBuilder().WithUrl(Url + "hubs/" + hub).AddNewtonsoftJsonProtocol().Build();
        await connection.StartAsync();
        return connection;
    }

    protected static JObject Request() => new() { ["correlationId"] = Guid.NewGuid(), ["timeStampUtc"] = DateTime.UtcNow };
}
