/*
 * Builds the ALTAVAN Bootstrapper that the shared server host asks for. The metadata, command-line
 * options and environment switcher are passed through unchanged.
 */
namespace QuadeTra.LiveStats.Basketball.Altavan.Server
{
    using Configuration;
    using DesktopBase.AspNet;
    using DesktopBase.AspNet.Server;
    using Infrastructure.ALTAVAN;
    using LiveStats.Configuration.Environments;
    using EnvironmentConfiguration = Basketball.Configuration.EnvironmentConfiguration;
    using Infrastructure;
    using LiveStatsEnvironment = Infrastructure.ALTAVAN.LiveStatsEnvironment;

    /// <summary>
    /// Hands the shared server host a Bootstrapper built for the ALTAVAN environment.
    /// </summary>
    public class BootstrapperFactory : IBootstrapperFactory<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
    {
        /// <summary>
        /// Nothing is cached, so every call returns a new Bootstrapper with its own container
        /// setup.
        /// </summary>
        public ServerBootstrapperBase<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
            Create(
                IBasketballApplicationMetadata metadata,
                CommandLineOptionsBase<Startup> commandLineOptions,
                ILiveStatsEnvironmentSwitcher environmentSwitcher)
        {
            return new Bootstrapper(metadata, commandLineOptions, environmentSwitcher);
        }
    }
}
