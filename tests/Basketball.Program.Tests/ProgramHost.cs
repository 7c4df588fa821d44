using System.Net;
using System.Reflection;
using Autofac;
using System.Net.Sockets;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DesktopApp;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Reporting;
using Xunit;

namespace Basketball.Program.Tests;

/// <summary>
/// The basketball desktop app's own bootstrapper and startup on a free 127.0.0.1 port, in the Test
/// environment of a temporary profile. The profile's configuration file carries the local storage
/// password and points the outside services at closed ports of this machine; the in-venue feed
/// listens on another free port.
/// </summary>
public sealed class ProgramHost : IAsyncLifetime
{
    private readonly CancellationTokenSource _stop = new();
    private readonly string _profile = Directory.CreateTempSubdirectory("basketball-program").FullName;
    private Bootstrapper _bootstrapper;
    private Task<ExitCode> _run;

    public string Url { get; private set; }

    public int FeedPort { get; } = FreePort();

    /// <summary>The body HTML of each report the program made into a PDF.</summary>
    public List<string> ReportBodies { get; } = [];

    private readonly object _onceSync = new();
    private Task<RecordedGame> _recorded;

    public Task<RecordedGame> Once(Func<Task<RecordedGame>> record)
    {
        lock (_onceSync)
        {
            return _recorded ??= record();
        }
    }

    public static RequestMetadata Request() => new() { CorrelationId = Guid.NewGuid(), TimeStampUtc = DateTime.UtcNow };

    public async Task InitializeAsync()
    {
        var port = FreePort();
        Url = $"http://localhost:{port}";
        var closed = $"http://127.0.0.1:{FreePort()}/";
        var config = Directory.CreateDirectory(Path.Combine(_profile, "TEST", "config")).FullName;
        File.WriteAllText(Path.Combine(config, "config.json"), new JObject
        {
            ["localStoragePassword"] = "program-tests",
            ["webapiUrl"] = closed,
            ["eulaContentUrl"] = closed,
            ["eulaHashUrl"] = closed,
            ["autoUpdaterServiceBaseUrl"] = closed,
            ["autoUpdaterInternalServiceBaseUrl"] = closed,
            ["autoUpdaterBootstrapperUrl"] = closed,
            ["dataWareHouseRestServiceHost"] = closed,
            ["dataWareHousePreMatchServiceHost"] = closed,
            ["dataWareHouseLiveStreamServiceHost"] = "127.0.0.1",
            ["tvFeedListenerPort"] = FeedPort
        }.ToString());

        var metadata = new ApplicationMetadata("LiveStats.Basketball", "LiveStats Basketball", ApplicationType.LiveStats,
            new VersionInformation("1.0.0", "1.0.0.0", new Version(1, 0, 0, 0), null, "test"), Guid.NewGuid().ToString(),
            LanguageDto.English, [new LanguageConfiguration(LanguageDto.English, true, true)],
            new Dictionary<LanguageDto, string> { [LanguageDto.English] = "en" }, false, false, "Eula/Basketball", null);
        Assembly[] assemblies =
        [
            typeof(QuadeTra.LiveStats.Basketball.Hubs.Match.MatchHub).Assembly,
            typeof(QuadeTra.LiveStats.Basketball.Domain.Fixture).Assembly,
            typeof(QuadeTra.LiveStats.Basketball.Domain.Commands.AltavelCommand).Assembly,
            typeof(QuadeTra.LiveStats.DataContracts.Commands.Command).Assembly,
            typeof(QuadeTra.LiveStats.Basketball.Connection.ConnectionStateAggregator).Assembly,
            typeof(QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.RemoteDataStoreSendingService).Assembly
        ];
        var settings = new BootstrapperSettings<League>(EnvironmentType.Test, _profile, assemblies, new SecretsProvider(),
            League.Fiba, typeof(Startup).Assembly, port);
        _bootstrapper = new Bootstrapper(settings, _stop, metadata);
        _bootstrapper.RegisterModule(new PdfOnThisMachine(ReportBodies));
        _run = Task.Run(_bootstrapper.Start);

        using var http = new HttpClient();
        for (var attempt = 0; ; attempt++)
        {
            if (_run.IsCompleted)
            {
                await _run;
            }

            try
            {
                var response = await http.PostAsync($"{Url}/hubs/MatchHub/negotiate?negotiateVersion=1", null);
                if (response.IsSuccessStatusCode)
                {
                    return;
                }
            }
            catch (HttpRequestException) when (attempt < 300)
            {
            }

            await Task.Delay(200);
        }
    }

    public async Task<HubConnection> ConnectAsync(string hub)
    {
        var builder = new HubConnectionBuilder().WithUrl($"{Url}/hubs/{hub}", HttpTransportType.WebSockets);
        var connection = Microsoft.Extensions.DependencyInjection.NewtonsoftJsonProtocolDependencyInjectionExtensions.AddNewtonsoftJsonProtocol(builder, o =>
            {
                o.PayloadSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                o.PayloadSerializerSettings.Converters.Add(new StringEnumConverter());
                o.PayloadSerializerSettings.TypeNameHandling = TypeNameHandling.Auto;
            })
            .Build();
        await connection.StartAsync();
        return connection;
    }

    public async Task DisposeAsync()
    {
        _stop.Cancel();
        await Record.ExceptionAsync(() => _run);
        _bootstrapper.Dispose();
        try
        {
            Directory.Delete(_profile, true);
        }
        catch (IOException)
        {
        }
    }

    /// <summary>
    /// Test helper: wkhtmltopdf as found on this machine's PATH, the report bodies recorded on
    /// their way to it, and this machine's printers (none; System.Drawing lists printers on Windows only).
    /// </summary>
    private sealed class PdfOnThisMachine(List<string> bodies) : Autofac.Module, IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath() => "wkhtmltopdf";

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterDecorator<IPdfGeneratorToolProvider>((_, _, _) => this);
            builder.RegisterDecorator<IReportPdfGenerator>((_, _, inner) => new Recording(inner, bodies));
            builder.RegisterDecorator<IPrintersProvider>((_, _, _) => new NoPrinters());
        }
    }

    private sealed class NoPrinters : IPrintersProvider
    {
        public string[] GetInstalledPrinters() => [];

        public string GetDefaultPrinter() => null;
    }

    private sealed class Recording(IReportPdfGenerator inner, List<string> bodies) : IReportPdfGenerator
    {
        public byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml) =>
            inner.GeneratePdfReport(headerHtml, footerHtml, Add(bodyHtml));

        public byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml, PageOrientation pageOrientation,
            PaperKind paperKind, PageMargins pageMargins = null) =>
            inner.GeneratePdfReport(headerHtml, footerHtml, Add(bodyHtml), pageOrientation, paperKind, pageMargins);

        private string Add(string bodyHtml)
        {
            lock (bodies)
            {
                bodies.Add(bodyHtml);
            }
            return bodyHtml;
        }
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
