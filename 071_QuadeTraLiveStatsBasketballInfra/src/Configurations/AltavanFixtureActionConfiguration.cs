/*
 * Bundles the per-action game settings for field goals, fouls, turnovers and head coach
 * challenges, building one fixture-level configuration for each when constructed.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    public class AltavanFixtureActionConfiguration : IFixtureActionConfiguration
    {
        public IGameSpecificConfiguration<FieldGoalConfiguration> FieldGoalConfiguration { get; }

        public IGameSpecificConfiguration<FoulConfiguration> FoulConfiguration { get; }

        public IGameSpecificConfiguration<TurnoverConfiguration> TurnoverConfiguration { get; }

        public IGameSpecificConfiguration<HeadCoachChallengeConfiguration> HeadCoachChallengeConfiguration { get; }

        /// <summary>
        /// The get-only properties are assigned only here, so each instance keeps these four
        /// objects for its whole life; every new instance builds its own.
        /// </summary>
        public AltavanFixtureActionConfiguration()
        {
            FieldGoalConfiguration = new FixtureFieldGoalConfiguration();

            FoulConfiguration = new FixtureFoulConfiguration();

            TurnoverConfiguration = new FixtureTurnoverConfiguration();

            HeadCoachChallengeConfiguration = new FixtureHeadCoachChallengeConfiguration();
        }
    }
}
