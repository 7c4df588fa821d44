/*
 * Holds the score area's maximum points and column count; both start at zero.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Configuration;

public sealed class ScoreConfiguration
{
    public int MaxPoints { get; set; }

    public int ColumnCount { get; set; }
}
