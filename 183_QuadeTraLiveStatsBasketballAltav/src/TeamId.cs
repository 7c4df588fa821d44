/*
 * Unspecified is 0, so Team1 is 1 and Team2 is 2.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum TeamId
    {
        Unspecified,
        Team1,
        Team2
    }
}
