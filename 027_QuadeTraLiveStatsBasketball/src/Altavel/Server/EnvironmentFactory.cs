/*
 * Creates the ALTAVEL LiveStatsEnvironment for the Bootstrapper, which returns this factory from
 * CreateEnvironmentFactory.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;
using QuadeTra.LiveStats.Configuration.Environments;
using LiveStatsEnvironment = QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.LiveStatsEnvironment;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server
{
    public class EnvironmentFactory : LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration>
    {
        public override LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath)
        {
            // Every environment built here is tied to the server metadata singleton, together with
            // the environment details and directory path supplied by the caller.
            return new LiveStatsEnvironment(details, environmentDirectoryPath, ServerBasketballApplicationMetadata.Instance);
        }
    }
}
