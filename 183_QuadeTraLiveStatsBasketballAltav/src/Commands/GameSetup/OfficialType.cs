/*
 * Mirrors the domain OfficialType member for member, so Referee 0 through Operator24 6 line up.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    public enum OfficialType
    {
        Referee,
        Umpire,
        Commissioner,
        Scorekeeper,
        AsstScorekeeper,
        Timekeeper,
        Operator24
    }
}
