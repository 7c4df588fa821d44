/*
 * Reads the default configuration values for an environment. All behaviour comes from the base
 * class; this type only binds it to this app's LiveStatsEnvironment.
 */
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.Environment
{
    public class DefaultEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase
    {
        public DefaultEnvironmentConfigurationReader(LiveStatsEnvironment environment)
            : base(environment)
        {
        }
    }
}
