/*
 * Extends the report context with the additional report types and the play-by-play filter for a
 * game book; both are required at creation.
 */
using DataContracts = QuadeTra.LiveStats.Basketball.DataContracts;
using Model = QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.GameBook
{
    public sealed record GameBookReportContext : ReportContext
    {
        public required DataContracts.Printing.ReportType[] AdditionalReportTypes { get; init; }
        public required Model.PlayByPlayFilterModel Filter { get; init; }
    }
}
