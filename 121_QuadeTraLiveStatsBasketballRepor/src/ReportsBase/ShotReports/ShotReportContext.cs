/*
 * Immutable settings for one shot report: the chart type, each team's selected player ids, and
 * four filters that default to showing every shot.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

public sealed record ShotReportContext : ReportContext
{
    public required ShotReportType Type { get; init; }
    public required long[] TeamOnePlayerIds { get; init; }
    public required long[] TeamTwoPlayerIds { get; init; }
    public bool Show2Pointers { get; init; } = true;
    public bool Show3Pointers { get; init; } = true;
    public bool ShowMade { get; init; } = true;
    public bool ShowMissed { get; init; } = true;
}
