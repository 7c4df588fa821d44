/*
 * Kind of timeout; it shares member names with ChallengeType but is a distinct enum.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Timeouts;

public enum TimeoutType
{
    Unknown,
    Full,
    Short,
    Officials,
    Media,
    Commercials,
}
