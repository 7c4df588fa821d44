using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BasketballServers.Tests;

/// <summary>The ALTAVAN server started through its own Program on a free port, with its profile in a temporary folder.</summary>
public sealed class AltavanServerTests : IAsyncLifetime
{
    private readonly string _profile = Directory.CreateTempSubdirectory("altavan-server-").FullName;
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

        var program = typeof(QuadeTra.LiveStats.Basketball.Altavan.Server.Application).Assembly.Location;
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

    private string Output() { lock (_output) return _output.ToString(); }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public async Task EulaHub_answers_the_bundled_licence_text_and_takes_the_signature()
    {
        await using var connection = new HubConnectionBuilder().WithUrl(Url + "hubs/EulaHub").AddNewtonsoftJsonProtocol().Build();
        await connection.StartAsync();
        var request = new JObject { ["correlationId"] = Guid.NewGuid(), ["timeStampUtc"] = DateTime.UtcNow };

        var eula = await connection.InvokeAsync<JObject>("GetEula", request);
        Assert.False(string.IsNullOrWhiteSpace((string)eula["eulaContent"]));

        await connection.InvokeAsync("SignEula", request);
        Assert.False((bool)(await connection.InvokeAsync<JObject>("GetEula", request))["eulaAgreementRequired"]);
    }
}
