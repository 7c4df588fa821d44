/*
 * Kinds of game official, numbered implicitly from Referee at 0.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum OfficialType
    {
        Referee,
        Umpire,
        Commissioner,
        Scorekeeper,
        AsstScorekeeper,
        Timekeeper,
        TechnicalDelegate
    }
}
