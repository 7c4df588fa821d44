/*
 * Groups the per-game-type configurations for field goals, fouls, turnovers and head coach
 * challenges; each is resolved to one variant through the GameSpecificConfigurationExtensions.Get
 * extension.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public interface IFixtureActionConfiguration
{
    IGameSpecificConfiguration<FieldGoalConfiguration> FieldGoalConfiguration { get; }
    IGameSpecificConfiguration<FoulConfiguration> FoulConfiguration { get; }
    IGameSpecificConfiguration<TurnoverConfiguration> TurnoverConfiguration { get; }
    IGameSpecificConfiguration<HeadCoachChallengeConfiguration> HeadCoachChallengeConfiguration { get; }
}
