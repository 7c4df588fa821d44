/*
 * Registers a live-stream health check client and a pre-match test client in Autofac. Both are
 * built from host settings in the environment configuration supplied through the base module. Both
 * use Autofac's default per-dependency lifetime, so each resolve creates a new client.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.DataWarehouse.Settings;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;
public sealed class HealthCheckClientRegistrationModule : EnvironmentRegistrationModule
{
    public HealthCheckClientRegistrationModule(ILiveStatsEnvironment environment)
        : base(environment)
    {
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.Register(CreateLiveStreamHealthCheckClient).As<ILiveStreamHealthCheckClient>();
        builder.Register(CreatePreMatchTestClient).As<IPreMatchTestClient>();
    }

    private LiveStreamHealthCheckClient CreateLiveStreamHealthCheckClient(IComponentContext context)
    {
        // UriBuilder accepts a bare host and fills in the http scheme, so the setting need not
        // include a scheme.
        var baseAddress = new UriBuilder(Configuration.DataWareHouseLiveStreamServiceHost).Uri;
        // The client receives a one-element port array holding only the configured live-stream
        // port.
        var ports = new[] { Configuration.DataWareHouseLiveStreamPort };
        return new LiveStreamHealthCheckClient(baseAddress, ports);
    }

    private PreMatchTestClient CreatePreMatchTestClient(IComponentContext context)
    {
        // Options.Create wraps the settings in a fixed IOptions, so later configuration changes do
        // not reach a client already built.
        var settings = Options.Create(
            new PreMatchTestSettings
            {
                BaseUri = new UriBuilder(Configuration.DataWareHousePreMatchServiceHost).Uri,
                SportIdentifier = "volleyball",
                Timeout = 30.Seconds()
            });
        return new PreMatchTestClient(settings);
    }
}
