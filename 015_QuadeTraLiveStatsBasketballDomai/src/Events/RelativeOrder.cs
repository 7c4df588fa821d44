/*
 * Before or after a reference point; Before is zero.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public enum RelativeOrder
    {
        Before,
        After
    }
}
