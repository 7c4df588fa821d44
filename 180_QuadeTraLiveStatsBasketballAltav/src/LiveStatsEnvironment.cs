/*
 * Defines the Altavel league's environment type, whose built-in defaults come from a
 * DefaultEnvironmentConfigurationReader bound to this instance. Because the constructor is
 * private, instances are created only through the nested factory.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Altavel.Configuration
{
    public sealed class LiveStatsEnvironment : LiveStatsEnvironmentBase<EnvironmentConfiguration>
    {
        private LiveStatsEnvironment(EnvironmentDetails details, string directoryPath)
            : base(details, directoryPath)
        {
        }

        protected override IConfigurationReader GetDefaultsReader()
        {
            // Passes this instance, so the defaults follow its environment type and storage
            // directory.
            return new DefaultEnvironmentConfigurationReader(this);
        }

        public override string GetLeague()
        {
            return "Altavel";
        }

        public static ILiveStatsEnvironmentFactory<LiveStatsEnvironment, EnvironmentConfiguration> CreateFactory()
        {
            // Returns a new factory on every call.
            return new Factory();
        }

        private sealed class Factory : LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration>
        {
            public override LiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath)
            {
                return new LiveStatsEnvironment(details, environmentDirectoryPath);
            }
        }
    }
}
