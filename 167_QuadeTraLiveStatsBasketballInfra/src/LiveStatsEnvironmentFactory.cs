/*
 * Creates the ALTAVEL environment object for the given details and directory.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using EnvironmentConfiguration = QuadeTra.LiveStats.Basketball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    public class LiveStatsEnvironmentFactory : LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration>
    {
        public override LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath)
        {
            // Every environment created here shares the static
            // BasketballApplicationMetadata.Instance.
            return new LiveStatsEnvironment(details, environmentDirectoryPath, BasketballApplicationMetadata.Instance);
        }
    }
}
