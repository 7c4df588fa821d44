/*
 * Base environment bound to EnvironmentConfiguration. It passes details and directory path to the
 * shared base and also exposes the application metadata for the environment's users.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
    using QuadeTra.LiveStats.Configuration.Environments;

    public abstract class LiveStatsEnvironment : LiveStatsEnvironmentBase<EnvironmentConfiguration>
    {
        public IApplicationMetadata ApplicationMetadata { get; }

        protected LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IApplicationMetadata applicationMetadata)
            : base(details, directoryPath)
        {
            ApplicationMetadata = applicationMetadata;
        }
    }
}
