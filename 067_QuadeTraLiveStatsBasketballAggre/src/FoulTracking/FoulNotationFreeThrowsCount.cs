/*
 * Free-throw count attached to a foul notation. None is the default value.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public enum FoulNotationFreeThrowsCount
{
    None,
    Cancelled,
    One,
    Two,
    Three
}
