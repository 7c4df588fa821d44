using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;

namespace Hubs.Tests;

/// <summary>
/// A Kestrel host on 127.0.0.1 with SignalR set up the way StartupBase sets it up (Newtonsoft payloads,
/// camel case, nulls kept), the hubs mapped under /hubs, and the test's stand-in for the webapi on the
/// same port. Its SQLite store lives in a temporary folder.
/// </summary>
internal sealed class HubHost : IAsyncDisposable
{
    private readonly WebApplication _app;
    private readonly string _folder = Directory.CreateTempSubdirectory("hubs-tests").FullName;

    public HubHost(Action<IServiceCollection> services, Action<IEndpointRouteBuilder> map)
    {
        // The port is fixed before the build, since the webapi client settings (resolved at start) need the address.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(Url);
        builder.Logging.ClearProviders();
        builder.Services.AddSignalR().AddNewtonsoftJsonProtocol(o =>
        {
            o.PayloadSerializerSettings.NullValueHandling = NullValueHandling.Include;
            o.PayloadSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
        });
        builder.Services.AddHttpClient();
        builder.Services.AddSingleton(_ => new SQLiteRepository(Options.Create(new SQLiteConfig(Path.Combine(_folder, "local.db"), null))));
        builder.Services.AddSingleton<IWebapiClient>(c =>
        {
            var settings = Options.Create(new WebapiClientSettings { BaseUrl = Url + "/", ApiKey = "key-1", MaxRetries = 1 });
            var factory = c.GetRequiredService<IHttpClientFactory>();
            var logger = c.GetRequiredService<ILogger<IWebapiClient>>();
            return WebapiClientFactory.Create(settings, AuthenticationHandlerFactory.CreateStreamKey(settings, factory, logger), factory, logger);
        });
        services(builder.Services);
        _app = builder.Build();
        map(_app);
    }

    public string Url { get; }

    public IServiceProvider Services => _app.Services;

    public Task StartAsync() => _app.StartAsync();

    public async Task<HubConnection> ConnectAsync(string hub)
    {
        var connection = new HubConnectionBuilder()
            .WithUrl($"{Url}/hubs/{hub}", HttpTransportType.WebSockets)
            .AddNewtonsoftJsonProtocol(o => o.PayloadSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver())
            .Build();
        await connection.StartAsync();
        return connection;
    }

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
        try { Directory.Delete(_folder, true); } catch (IOException) { }
    }
}
