/*
 * Point value of a scoring action, with Empty standing for zero.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Points;

public enum PointsValue
{
    Empty = 0,
    One = 1,
    Two = 2,
    Three = 3
}
