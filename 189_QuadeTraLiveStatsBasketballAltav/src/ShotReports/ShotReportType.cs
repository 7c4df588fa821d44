/*
 * Distinguishes the shot-areas report from the shot-chart report.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    internal enum ShotReportType
    {
        ShotAreas,
        ShotChart
    }
}
