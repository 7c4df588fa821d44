/*
 * Reasons a match may be interrupted, numbered explicitly from Unspecified at 0 to PlayUnderReview
 * at 6.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum MatchInterruptionReason
    {
        Unspecified = 0,
        Equipment = 1,
        Venue = 2,
        Weather = 3,
        Spectator = 4,
        Medical = 5,
        PlayUnderReview = 6
    }
}
