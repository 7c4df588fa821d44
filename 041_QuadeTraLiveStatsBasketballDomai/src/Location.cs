/*
 * Left or right, with Undefined as 0 and so the default value.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum Location
{
    Undefined,
    Left,
    Right
}
