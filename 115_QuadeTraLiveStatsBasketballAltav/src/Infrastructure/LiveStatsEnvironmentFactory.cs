/*
 * Creates this app's LiveStatsEnvironment from the given details and directory path, always
 * passing the shared ApplicationMetadata.Instance, and returns it typed as the base basketball
 * environment that the bootstrapper works with.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class LiveStatsEnvironmentFactory : LiveStatsEnvironmentFactoryBase<Basketball.Configuration.LiveStatsEnvironment, Basketball.Configuration.EnvironmentConfiguration> {
        public override Basketball.Configuration.LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath) =>
            new LiveStatsEnvironment(details, environmentDirectoryPath, ApplicationMetadata.Instance);
    }
}
