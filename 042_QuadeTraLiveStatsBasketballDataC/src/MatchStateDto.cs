/*
 * Match lifecycle states, with NotStarted = 0 and the rest numbered 1 to 5 in order; there are no
 * EnumMember strings.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts;

public enum MatchStateDto
{
    NotStarted = 0,
    PreGame,
    InGame,
    Cancelled,
    Finished,
    Completed,
}
