/*
 * Result of a challenge; Unknown is value zero and so the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Challenges;

public enum ChallengeOutcome
{
    Unknown,
    Successful,
    Unsuccessful,
}
