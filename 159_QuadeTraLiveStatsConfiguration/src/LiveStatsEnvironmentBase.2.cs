/*
 * Ties a typed configuration object to the base environment: reading, writing and clearing go to
 * that object's Load, its Save, or a fresh instance.
 */
namespace QuadeTra.LiveStats.Configuration
{
    public abstract class LiveStatsEnvironmentBase<TEnvironmentConfiguration> : LiveStatsEnvironmentBase
        where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
    {
        /// <summary>
        /// Set only by ClearConfiguration, and read and write use it, so ClearConfiguration must
        /// run before them.
        /// </summary>
        public TEnvironmentConfiguration Configuration { get; private set; }

        protected LiveStatsEnvironmentBase(EnvironmentDetails details, string directoryPath)
            : base(details, directoryPath) { }

        protected sealed override void WriteConfiguration(IConfigurationWriter writer)
        {
            Configuration.Save(writer);
        }

        protected sealed override void ReadConfiguration(IConfigurationReader reader)
        {
            Configuration.Load(reader);
        }

        /// <summary>
        /// Replaces the object rather than resetting it.
        /// </summary>
        protected override void ClearConfiguration()
        {
            Configuration = new TEnvironmentConfiguration();
        }
    }
}
