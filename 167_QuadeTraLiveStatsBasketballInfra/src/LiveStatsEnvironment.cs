using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    /// <summary>
    /// LiveStats environment.
    /// </summary>
    public class LiveStatsEnvironment : QuadeTra.LiveStats.Basketball.Configuration.LiveStatsEnvironment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LiveStatsEnvironment"/> class.
        /// </summary>
        /// <param name="details">The details.</param>
        /// <param name="directoryPath">The temporary path.</param>
        /// <param name="basketballApplicationMetadata">Metadata about application.</param>
        public LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IBasketballApplicationMetadata basketballApplicationMetadata)
            : base(details, directoryPath, basketballApplicationMetadata)
        {
        }

        /// <summary>
        /// Gets the reader.
        /// </summary>
        /// <returns>The <see cref="IConfigurationReader"/>.</returns>
        protected override IConfigurationReader GetDefaultsReader()
        {
            // A new reader is built on each call. It throws NotSupportedException unless the
            // environment type is Production, Uat or Test.
            return new DefaultEnvironmentConfigurationReader(this);
        }

        public override string GetLeague()
        {
            // A fixed league name, independent of the environment details.
            return "Altavel";
        }
    }
}
