/*
 * Reasons a match start may be delayed, numbered explicitly from Unspecified at 0 to Medical at 8.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum MatchStartDelayReason
    {
        Unspecified = 0,
        PreviousGame = 1,
        TeamLate = 2,
        Early = 3,
        Equipment = 4,
        Venue = 5,
        Weather = 6,
        Spectator = 7,
        Medical = 8
    }
}
