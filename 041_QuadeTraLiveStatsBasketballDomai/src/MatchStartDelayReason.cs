/*
 * Reasons the start of a match is delayed; Unspecified is 0 and so the default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum MatchStartDelayReason
{
    Unspecified,
    PreviousGame,
    TeamLate,
    Early,
    Equipment,
    Venue,
    Weather,
    Spectator,
    Medical
}
