/*
 * Kind of challenge; it has the same member names as TimeoutType but is a separate enum.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Challenges;

public enum ChallengeType
{
    Unknown,
    Full,
    Short,
    Officials,
    Media,
    Commercials,
}
