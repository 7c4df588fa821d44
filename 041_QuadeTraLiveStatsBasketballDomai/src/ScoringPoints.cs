/*
 * Point value of a field goal. Two is 0 and Three is 1, so the numbers are not the points
 * themselves.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum ScoringPoints
{
    Two,
    Three
}
