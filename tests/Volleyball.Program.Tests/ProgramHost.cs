/*
 * Runs the whole volleyball program inside the test process and gives tests SignalR connections to
 * its hubs. The constructor loads the league and application configuration, builds the metadata
 * and picks a free loopback port. It then starts the bootstrapper on a background task, so it
 * returns before the web host listens, and ConnectAsync covers that gap by retrying. The
 * bootstrapper is changed in two places: a reader factory from this file replaces the default one,
 * and a module swaps the PDF tool path. DisposeAsync cancels the shared token, waits out the run
 * task, disposes the bootstrapper and removes the temporary profile folder.
 */
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using Autofac;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using QuadeTra.eScoresheet.Volleyball.Connection;
using QuadeTra.eScoresheet.Volleyball.DesktopApp;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.Reporting;
using Xunit;
using League = QuadeTra.eScoresheet.Volleyball.Configuration.League;

namespace Volleyball.Program.Tests;

/// <summary>
/// The volleyball program on a free 127.0.0.1 port: the league and application files it ships and
/// 044's own Bootstrapper (its modules and Startup on 160's bootstrapper base). Only the default
/// configuration reader is the test's: 092's cannot be built here (its constructor decrypts the
/// local store password, which fails without the program's key), so the test begins behind it
/// with the base reader's defaults, its own local store password, the web API on this machine and
/// no secrets.
/// </summary>
public sealed class ProgramHost : IAsyncDisposable
{
    private readonly CancellationTokenSource _cancellation = new();
    private readonly Task _run;
    private readonly TestBootstrapper _bootstrapper;
    private readonly string _profile = Directory.CreateTempSubdirectory("volleyball-").FullName;

    public ProgramHost()
    {
        // Both files must be loaded before AppConfig and LeagueConfig are read below.
        Config<League>.LoadLeagueConfig();
        Config<League>.LoadAppConfig();
        var app = Config<League>.AppConfig;
        var metadata = new ApplicationMetadata(app.ApplicationId, app.ApplicationDisplayName, app.ApplicationType,
            new VersionInformationProvider().GetAssemblyVersionInformation(typeof(Startup).Assembly), app.BundleUpgradeCode,
            LanguageDto.English, [new LanguageConfiguration(LanguageDto.English, true, true)], new Dictionary<LanguageDto, string> { { LanguageDto.English, "en" } },
            false, false, app.LicenseSource, app.LicensingProductId);
        // Binding to port 0 lets the operating system pick a free port; the listener is stopped at
        // once so the program can bind that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Assembly[] assemblies = [typeof(RemoteDataStoreSendingService).Assembly, typeof(VolleyballCommandHandler<>).Assembly, typeof(ConnectionStateAggregator).Assembly];
        var settings = new BootstrapperSettings<League>(EnvironmentType.Test, _profile, assemblies, new SecretsProvider(),
            Config<League>.LeagueConfig.League, typeof(Startup).Assembly, Port);
        _bootstrapper = new TestBootstrapper(settings, _cancellation, metadata);
        // Registered before Start so that the decorator is part of the container the program
        // builds.
        _bootstrapper.RegisterModule(new WkHtmlToPdfOnPath());
        // Start runs on a pool thread, and its task is kept so ConnectAsync and DisposeAsync can
        // tell whether the program has stopped.
        _run = Task.Run(_bootstrapper.Start);
    }

    public int Port { get; }

    public async Task<HubConnection> ConnectAsync(string hub)
    {
        // Each attempt builds a fresh connection because a failed connection is disposed.
        for (var attempt = 0; ; attempt++)
        {
            var connection = new HubConnectionBuilder()
                .WithUrl($"http://127.0.0.1:{Port}/hubs/{hub}", HttpTransportType.WebSockets)
                .AddNewtonsoftJsonProtocol(o =>
                {
                    // Payloads use camelCase property names and carry enums as their names, the
                    // shape the tests read and send, such as fixtureId and teamOne.
                    o.PayloadSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
                    o.PayloadSerializerSettings.Converters.Add(new StringEnumConverter());
                })
                .Build();
            // While the program is still starting, a refused connection surfaces as
            // HttpRequestException. Up to 120 such failures are retried 500 ms apart, about a
            // minute. The filter lets the exception through once the run task has completed, or on
            // the 121st failure.
            try
            {
                await connection.StartAsync();
                return connection;
            }
            catch (HttpRequestException) when (attempt < 120 && !_run.IsCompleted)
            {
                await connection.DisposeAsync();
                await Task.Delay(500);
            }
        }
    }

    public async ValueTask DisposeAsync()
    {
        // The container owns the cancellation source once the program has started and disposes it.
        try { _cancellation.Cancel(); } catch (ObjectDisposedException) { }
        // Waits for the run to end after cancellation; Record.ExceptionAsync captures any
        // exception from it, so disposal goes on.
        await Record.ExceptionAsync(() => _run);
        _bootstrapper.Dispose();
        try { Directory.Delete(_profile, true); } catch (IOException) { }
    }

    /// <summary>044's Bootstrapper with the test's default configuration reader.</summary>
    private sealed class TestBootstrapper(BootstrapperSettings<League> settings, CancellationTokenSource cancellation, IApplicationMetadata metadata)
        : Bootstrapper(settings, cancellation, metadata)
    {
        /// <summary>
        /// Returns this file's ReaderFactory in place of the program's own default reader factory.
        /// </summary>
        protected override IEnvironmentConfigurationReaderFactory<League> CreateDefaultEnvironmentConfigurationReader() => new ReaderFactory();
    }

    /// <summary>The program looks for wkhtmltopdf in /usr/local/bin off Windows; the test uses the one on the PATH.</summary>
    private sealed class WkHtmlToPdfOnPath : Autofac.Module, IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath() => "wkhtmltopdf";

        /// <summary>
        /// The decorator ignores the instance it wraps and returns this module, so every resolved
        /// IPdfGeneratorToolProvider gives the bare tool name, which is then found on the PATH.
        /// </summary>
        protected override void Load(ContainerBuilder builder) => builder.RegisterDecorator<IPdfGeneratorToolProvider>((_, _, _) => this);
    }

    private sealed class ReaderFactory : IEnvironmentConfigurationReaderFactory<League>
    {
        /// <summary>
        /// The league and metadata are ignored because the reader needs only the environment.
        /// </summary>
        public IConfigurationReader Create(League league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata) => new Reader(environment);
    }

    private sealed class Reader : DefaultEnvironmentConfigurationReaderBase
    {
        public Reader(LiveStatsEnvironmentBase environment) : base(environment)
        {
            // Sets three of the base reader's default values: the web API on this machine, with
            // reports and training games switched on.
            DefaultValues["WebapiUrl"] = "http://127.0.0.1:9/";
            DefaultValues["IsReportsEnabled"] = true;
            DefaultValues["IsTrainingGameEnabled"] = true;
        }

        /// <summary>
        /// The overrides below fix each switch and value the base reader asks for. Stream key
        /// authentication is on, while user authentication, the heartbeat, the live stream, the
        /// in-venue feed and the scoreboard interface are off.
        /// </summary>
        protected override bool IsStreamKeyAuthenticationEnabled() => true;
        protected override bool IsUserAuthenticationEnabled() => false;
        protected override string UserAuthenticationClientId(EnvironmentType envType) => "client";
        protected override string UserAuthenticationOrganization(EnvironmentType envType) => "org";
        protected override bool IsDataWareHouseLiveStreamEnabled() => false;
        protected override int SportId() => 3;
        protected override bool IsHeartbeatEnabled() => false;
        protected override int WebHostPortNumber() => 0;
        protected override bool IsInVenueFeedEnabled() => false;
        protected override string LocalStoragePassword() => "test-password";
        protected override bool IsRemoteDataStoreEnabled(EnvironmentType envType) => true;
        protected override string ApplicationKey(EnvironmentType envType) => "key";
        protected override bool IsScoreboardInterfaceEnabled() => false;
    }
}
