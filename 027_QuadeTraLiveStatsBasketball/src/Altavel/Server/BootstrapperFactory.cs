/*
 * Supplies the application host with its bootstrapper: each Create call builds a new ALTAVEL
 * Bootstrapper from the metadata, command-line options and environment switcher it is given, typed
 * as the generic server bootstrapper base.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.AspNet;
using QuadeTra.LiveStats.DesktopBase.AspNet.Server;
using LiveStatsEnvironment = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.LiveStatsEnvironment;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server
{
    public class BootstrapperFactory : IBootstrapperFactory<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
    {
        public ServerBootstrapperBase<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup> Create(IBasketballApplicationMetadata metadata, CommandLineOptionsBase<Startup> commandLineOptions, ILiveStatsEnvironmentSwitcher environmentSwitcher)
        {
            // No state is kept here, so repeated calls yield independent bootstrappers that share
            // only the arguments passed in.
            return new Bootstrapper(metadata, commandLineOptions, environmentSwitcher);
        }
    }
}
