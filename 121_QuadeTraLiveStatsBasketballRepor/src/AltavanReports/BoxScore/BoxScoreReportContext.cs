/*
 * Carries the box-score report context plus the simple-layout choice.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore
{
    public sealed record BoxScoreReportContext : ReportContext
    {
        public bool IsSimpleStyle { get; init; }
    }
}
