/*
 * Binds the shared desktop application host to the ALTAVEL environment, environment configuration,
 * basketball metadata and startup model; Program builds it from the command line and hands it the
 * bootstrapper factory.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase.AspNet;
using QuadeTra.LiveStats.DesktopBase.AspNet.Server;
using LiveStatsEnvironment = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.LiveStatsEnvironment;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server
{
    public class Application : ApplicationBase<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
    {
        /// <summary>
        /// Only forwards the parsed options to the base host.
        /// </summary>
        public Application(CommandLineOptionsBase<Startup> commandLineOptions)
            : base(commandLineOptions)
        {
        }
    }
}
