/*
 * Internal before-or-after enum; Before is zero, After one.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal enum RelativeOrder
    {
        Before,
        After
    }
}
