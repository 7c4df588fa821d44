/*
 * Gathers the FIBA per-game-type configurations for field goals, fouls, turnovers and head coach
 * challenges behind one IFixtureActionConfiguration. Each is created once in the constructor, so
 * all readers of an instance see the same objects.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

/// <summary>
/// The action configuration for FIBA fixtures
/// </summary>
public sealed class FibaFixtureActionConfiguration : IFixtureActionConfiguration
{
    public IGameSpecificConfiguration<FieldGoalConfiguration> FieldGoalConfiguration { get; }

    public IGameSpecificConfiguration<FoulConfiguration> FoulConfiguration { get; }

    public IGameSpecificConfiguration<TurnoverConfiguration> TurnoverConfiguration { get; }

    public IGameSpecificConfiguration<HeadCoachChallengeConfiguration> HeadCoachChallengeConfiguration { get; }

    public FibaFixtureActionConfiguration()
    {
        // The properties have no setters, so these four assignments fix the configurations for the
        // lifetime of the instance.
        FieldGoalConfiguration = new FibaFixtureFieldGoalConfiguration();
        FoulConfiguration = new FibaFixtureFoulConfiguration();
        TurnoverConfiguration = new FibaFixtureTurnoverConfiguration();
        HeadCoachChallengeConfiguration = new FibaFixtureHeadCoachChallengeConfiguration();
    }
}
