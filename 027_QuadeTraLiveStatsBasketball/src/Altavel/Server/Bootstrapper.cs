/*
 * Customises the basketball bootstrapper for the ALTAVEL server through three overrides: the
 * environment factory, the default license type, and the container setup. ConfigureContainer first
 * settles the web host port, then registers the shared basketball services, then the
 * ALTAVEL-specific, scoreboard and auto-updater modules.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;
using QuadeTra.LiveStats.Basketball.Server;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.AspNet;
using LiveStatsEnvironment = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.LiveStatsEnvironment;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server
{
    public class Bootstrapper : BasketballBootstrapperBase<LiveStatsEnvironment>
    {
        public Bootstrapper(IBasketballApplicationMetadata applicationMetadata, CommandLineOptionsBase<Startup> commandLineOptions, ILiveStatsEnvironmentSwitcher environmentSwitcher)
            : base(applicationMetadata, commandLineOptions, environmentSwitcher)
        {
        }

        protected override LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration> CreateEnvironmentFactory()
        {
            // Returns a new EnvironmentFactory on each call.
            return new EnvironmentFactory();
        }

        protected override void ConfigureContainer(ContainerBuilder builder, Startup model)
        {
            // A port from the startup model overrides the configured one; when the model has none,
            // the configured port is written back unchanged. Either way this happens before any
            // module is registered.
            Environment.Configuration.UseWebHostPortNumber(model.WebHostPort ?? Environment.Configuration.WebHostPortNumber);
            CommonBasketballRegistrations.ConfigureContainer(builder, Environment, ProfileFolderPath);
            // These are registered after the common registrations, so when both register the same
            // service, Autofac resolves the later registration by default.
            RegistrationHelper.RegisterApplicationSpecificModules(builder, model, Environment, ProfileFolderPath);
            RegistrationHelper.RegisterScoreboard(builder, Environment);
            RegistrationHelper.RegisterAutoUpdater(builder, ApplicationMetadata, Environment);
        }

        protected override DefaultLicenseType DefaultLicenseType
        {
            get
            {
                // Every ALTAVEL server falls back to the Altavel license type.
                return DefaultLicenseType.Altavel;
            }
        }
    }
}
