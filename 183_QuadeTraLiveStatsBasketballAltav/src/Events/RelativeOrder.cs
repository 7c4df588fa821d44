/*
 * Before is 0 and After is 1; default(RelativeOrder) is Before.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public enum RelativeOrder
    {
        Before,
        After
    }
}
