/*
 * App-specific environment that takes its league from AppConfig rather than from the environment
 * details. It supplies a DefaultEnvironmentConfigurationReader bound to itself as its source of
 * default configuration values. Everything else comes from the base environment.
 */
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.Environment
{
    public class LiveStatsEnvironment : Configuration.LiveStatsEnvironment
    {
        public LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IApplicationMetadata applicationMetadata) 
            : base(details, directoryPath, applicationMetadata)
        {
        }

        public override string GetLeague() => AppConfig.League.ToString();

        protected override IConfigurationReader GetDefaultsReader()
        {
            return new DefaultEnvironmentConfigurationReader(this);
        }
    }
}
