/*
 * Defines the basketball environment for this league. It passes its details, directory and
 * metadata to the base class, reports the league name, and supplies the default configuration
 * reader.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN
{
    public class LiveStatsEnvironment : Configuration.LiveStatsEnvironment
    {
        public LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IBasketballApplicationMetadata basketballApplicationMetadata) : base(details, directoryPath, basketballApplicationMetadata)
        {
        }

        protected override IConfigurationReader GetDefaultsReader()
        {
            // Returns a new reader on each call. The reader's constructor throws
            // NotSupportedException for any environment type other than Production, Uat and Test.
            return new DefaultEnvironmentConfigurationReader(this);
        }

        public override string GetLeague()
        {
            return "Altavan";
        }
    }
}
