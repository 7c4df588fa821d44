/*
 * Reasons a match is interrupted; Unspecified is 0 and so the default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum MatchInterruptionReason
{
    Unspecified,
    Equipment,
    Venue,
    Weather,
    Spectator,
    Medical,
    PlayUnderReview
}
