/*
 * Runs the desktop bootstrapper through Start against the Test environment, using test subclasses
 * that keep it on this machine. The reader supplies fixed defaults and can force the remote
 * configuration to count as expired. The startup turns the hub, culture and service steps into
 * no-ops and exposes the built container. The token is cancelled before Start, so the run always
 * ends with an exception: either the expiry check or the cancelled web host.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Autofac;
using QuadeTra.DateProviders;
using QuadeTra.DateProviders.Providers;
using QuadeTra.LiveStats.DesktopBase.Modules;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase;
using Xunit;

namespace DesktopBase.Tests;

public class BootstrapperTests
{
    /// <summary>
    /// Serves only as the league type argument and holds no data.
    /// </summary>
    public sealed class TestLeague;

    // The Test environment's defaults, with the web API on this machine.
    private sealed class Reader : DefaultEnvironmentConfigurationReaderBase
    {
        public Reader(LiveStatsEnvironmentBase environment, bool forceExpire) : base(environment)
        {
            DefaultValues["WebapiUrl"] = "http://127.0.0.1:9/";
            // This flag alone decides which of the two outcomes the theory expects.
            DefaultValues["ForceRemoteConfigurationExpire"] = forceExpire;
        }

        protected override bool IsStreamKeyAuthenticationEnabled() => true;
        protected override bool IsUserAuthenticationEnabled() => false;
        protected override string UserAuthenticationClientId(EnvironmentType envType) => "client";
        protected override string UserAuthenticationOrganization(EnvironmentType envType) => "org";
        protected override bool IsDataWareHouseLiveStreamEnabled() => false;
        protected override int SportId() => 1;
        protected override bool IsHeartbeatEnabled() => false;
        protected override int WebHostPortNumber() => 0;
        protected override bool IsInVenueFeedEnabled() => false;
        protected override string LocalStoragePassword() => "test-password";
        protected override bool IsRemoteDataStoreEnabled(EnvironmentType envType) => false;
        protected override string ApplicationKey(EnvironmentType envType) => "key";
        protected override bool IsScoreboardInterfaceEnabled() => false;
    }

    /// <summary>
    /// Hands the expiry flag to every reader it creates. The league and metadata arguments are not
    /// used.
    /// </summary>
    private sealed class ReaderFactory(bool forceExpire) : IEnvironmentConfigurationReaderFactory<TestLeague>
    {
        public IConfigurationReader Create(TestLeague league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata) =>
            new Reader(environment, forceExpire);
    }

    private sealed class Startup(ContainerBuilder builder, LiveStatsEnvironmentBase environment, IApplicationMetadata metadata)
        : StartupBase(builder, environment, metadata)
    {
        /// <summary>
        /// Exposes the protected container so the test can see that the build happened.
        /// </summary>
        public IContainer Built => Container;
        protected override void ConfigureSignalR(HubOptions options) { }
        protected override void MapHubs(IEndpointRouteBuilder endpointRouteBuilder) { }
        protected override void AddHubsOptions(ISignalRServerBuilder signalRServerBuilder) { }
        protected override void InitializeCultures() { }
        /// <summary>
        /// Left empty so that Start neither starts services nor broadcasts during the test.
        /// </summary>
        protected override void StartServices() { }
        protected override void StartSignalRBroadcasters() { }
    }

    private sealed class Bootstrapper(BootstrapperSettings<TestLeague> settings, CancellationTokenSource cancellation, IApplicationMetadata metadata, bool forceExpire)
        : BootstrapperBase<TestLeague>(settings, cancellation, metadata)
    {
        /// <summary>
        /// Set only inside CreateStartup. The final assertion expects it in both outcomes, so the
        /// startup has to be created before the expiry check.
        /// </summary>
        public Startup Startup { get; private set; }
        protected override void ConfigureServices() { }

        // The local clock instead of the NTP pool, so the test stays on this machine.
        protected override void ConfigureGlobalConfigurationManager() =>
            RegisterModule(new LocalClockModule(Environment.Configuration, BootstrapperSettings.ProfileFolderPath));
        protected override StartupBase CreateStartup() => Startup = new Startup(ContainerBuilder, Environment, Environment.ApplicationMetadata);
        protected override IEnvironmentConfigurationReaderFactory<TestLeague> CreateDefaultEnvironmentConfigurationReader() => new ReaderFactory(forceExpire);
    }

    private sealed class LocalClockModule(EnvironmentConfiguration configuration, string profileFolderPath)
        : GlobalConfigurationManagerRegistrationModule(configuration, profileFolderPath)
    {
        protected override IDateTimeSource CreateDateTimeSource() => new SimpleDateTimeSource();
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // Start loads the Test environment, registers every module and builds the container; an expired
    // configuration stops it before the web host runs, otherwise it goes on to the (cancelled) host.
    [Theory]
    [InlineData(false, typeof(TaskCanceledException))]
    [InlineData(true, typeof(QuadeTra.LiveStats.DesktopBase.Exceptions.EnvironmentLoadException))]
    public async Task Start_builds_the_container_from_the_modules_and_checks_the_configuration_expiry(bool forceExpire, Type stop)
    {
        // A fresh profile folder for each run, so files stored by another run cannot change the
        // outcome.
        var profile = Directory.CreateTempSubdirectory("livestats-").FullName;
        var metadata = new ApplicationMetadata("test-app", "Test App", ApplicationType.LiveStats,
            new VersionInformation("1.0.0", "1.0.0.0", new Version(1, 0, 0, 0), null, "test"), Guid.NewGuid().ToString(),
            LanguageDto.English, [], new Dictionary<LanguageDto, string>(), false, false, "test", "product");
        // Only this test assembly is given for module scanning, and the web host gets a port that
        // was just free.
        var settings = new BootstrapperSettings<TestLeague>(EnvironmentType.Test, profile, [typeof(BootstrapperTests).Assembly], new SecretsProvider(),
            new TestLeague(), Assembly.GetExecutingAssembly(), FreePort());
        using var cancellation = new CancellationTokenSource();
        // Cancelled before Start, so the web host stops as soon as it starts running.
        cancellation.Cancel();
        using var bootstrapper = new Bootstrapper(settings, cancellation, metadata, forceExpire);

        // Record.ExceptionAsync returns the thrown exception, or null when nothing was thrown.
        // IsType requires the exact type, so a derived exception would fail.
        Assert.IsType(stop, await Record.ExceptionAsync(bootstrapper.Start));

        // The environment is loaded in both outcomes, before either stopping point.
        Assert.Equal(EnvironmentType.Test, bootstrapper.Environment.Details.Type);
        // The container was built (the exit manager and the configuration updater came from it); a
        // cancelled host means StartupBase.Configure had resolved and started the game host and services.
        Assert.NotNull(bootstrapper.Startup.Built);
    }
}
