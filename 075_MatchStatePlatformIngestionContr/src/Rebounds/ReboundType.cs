/*
 * Kind of rebound, with a dead-ball variant for each side; Unknown is the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Rebounds;

public enum ReboundType
{
    Unknown,
    Defensive,
    Offensive,
    DefensiveDeadBall,
    OffensiveDeadBall,
}
