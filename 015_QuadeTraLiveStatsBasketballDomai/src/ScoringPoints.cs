/*
 * Field goal value: Two is 0 and Three is 1, not point counts.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum ScoringPoints
    {
        Two = 0,
        Three = 1
    }
}
