/*
 * Free throws awarded. None through Three equal their count; OneAndOne is 4, which is not a count.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions;

internal enum AwardedFreeThrows
{
    None = 0,
    One = 1,
    Two = 2,
    Three = 3,
    OneAndOne = 4
}
