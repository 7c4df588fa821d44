namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

/// <summary>
/// AltavanShotChart is its own value so ALTAVAN charts can be told apart from FIBA ones.
/// </summary>
public enum ShotReportType
{
    ShotAreas,
    ShotChart,
    AltavanShotChart
}
