/*
 * Half is 0 and Period is 1; an unset style defaults to Half.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum TimeoutCountingStyle
    {
        Half,
        Period
    }
}
