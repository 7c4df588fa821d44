/*
 * Undefined is 0 and therefore the default; Left and Right follow as 1 and 2.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

internal enum Location
{
    Undefined = 0,
    Left,
    Right
}
