/*
 * Reasons a game action can be flagged, numbered explicitly from User at 0 to EjectedPlayer at 8.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum GameActionFlag
    {
        User = 0,
        PlayerNotOnCourt = 1,
        MissingRebound = 2,
        InvalidFreeThrowTeam = 3,
        FreeThrowNotLinkedToFoul = 4,
        PlayerAlreadyOnCourt = 5,
        RegisteredAheadGameClock = 6,
        InvalidBallPossessionForGivenAction = 7,
        EjectedPlayer = 8
    }
}
