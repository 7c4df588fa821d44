/*
 * Free-throw outcome of a foul; numeric values differ from throw counts.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public enum SimplifiedFoulFreeThrowsCount
{
    None = 0,
    Cancelled = 1,
    One = 2,
    Two = 3,
    Three = 4
}
