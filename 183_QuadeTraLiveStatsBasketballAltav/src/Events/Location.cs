/*
 * Court side; Undefined is 0, so an unset Location defaults to it.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public enum Location
    {
        Undefined,
        Left,
        Right
    }
}
