/*
 * Adds nothing to the base; it marks statistics for the line-up report.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class LineUpStatistics : RotationStatisticsBase
    {
    }
}
