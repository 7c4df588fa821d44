/*
 * Play-by-play report context that adds a filter, required at creation.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayByPlay
{
    public sealed record PlayByPlayReportContext : ReportContext
    {
        public required PlayByPlayFilterModel Filter { get; init; }
    }
}
