/*
 * Groups the field goal, foul and turnover settings for Altavel fixtures behind
 * IFixtureActionConfiguration, which lets the match hub read each rule set through one object.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
    public class AltavelFixtureActionConfiguration : IFixtureActionConfiguration
    {
        public IGameSpecificConfiguration<FieldGoalConfiguration> FieldGoalConfiguration { get; }

        public IGameSpecificConfiguration<FoulConfiguration> FoulConfiguration { get; }

        public IGameSpecificConfiguration<TurnoverConfiguration> TurnoverConfiguration { get; }
        
        /// <summary>
        /// Each property is assigned once here and has no setter, so callers see the same three
        /// instances for this object's lifetime.
        /// </summary>
        public AltavelFixtureActionConfiguration()
        {
            FieldGoalConfiguration = new FixtureFieldGoalConfiguration();
            FoulConfiguration = new FixtureFoulConfiguration();
            TurnoverConfiguration = new FixtureTurnoverConfiguration();
        }
    }
}
