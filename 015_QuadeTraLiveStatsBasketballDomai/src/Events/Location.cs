/*
 * Left or right side, with Undefined as the zero default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public enum Location
    {
        Undefined,
        Left,
        Right
    }
}
