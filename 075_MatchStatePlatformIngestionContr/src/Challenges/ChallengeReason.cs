/*
 * What a challenge disputes; Unknown, value zero, is the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Challenges;

public enum ChallengeReason
{
    Unknown,
    Clock,
    TwoPoints,
    ThreePoints,
    FreeThrowShooter,
    OutOfBounds,
    Foul,
    GoalTending,
    Violence,
}
