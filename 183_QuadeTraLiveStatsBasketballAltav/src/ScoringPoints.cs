/*
 * Two is 0 and Three is 1; the values are not point counts.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum ScoringPoints
    {
        Two,
        Three
    }
}
