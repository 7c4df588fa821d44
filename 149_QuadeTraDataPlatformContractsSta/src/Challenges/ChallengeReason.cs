/*
 * Reasons a challenge can name; Unknown comes first, so it is the enum's zero default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Challenges
{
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
        Violence
    }
}
