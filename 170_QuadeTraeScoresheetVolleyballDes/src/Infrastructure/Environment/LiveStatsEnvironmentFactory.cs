/*
 * Factory that the bootstrapper uses to create environments. It keeps the application metadata
 * given at construction and passes it, along with each environment's details and directory path,
 * into every LiveStatsEnvironment it creates.
 */
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.LiveStats.Configuration.Environments;
using EnvironmentConfiguration = QuadeTra.eScoresheet.Volleyball.Configuration.EnvironmentConfiguration;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.Environment
{
    public class LiveStatsEnvironmentFactory :  LiveStatsEnvironmentFactoryBase<Configuration.LiveStatsEnvironment, EnvironmentConfiguration>
    {
        private readonly IApplicationMetadata _applicationMetadata;

        public LiveStatsEnvironmentFactory(IApplicationMetadata applicationMetadata)
        {
            _applicationMetadata = applicationMetadata;
        }

        public override Configuration.LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath)
        {
            // Returns the app-specific subclass typed as the base configuration environment, which
            // meets the generic contract of the base factory.
            return new LiveStatsEnvironment(details, environmentDirectoryPath, _applicationMetadata);
        }
    }
}
