/*
 * A player's school year, with NotSpecified as the zero default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public enum PlayerYear
    {
        NotSpecified,
        Freshman,
        Sophomore,
        Junior,
        Senior
    }
}
