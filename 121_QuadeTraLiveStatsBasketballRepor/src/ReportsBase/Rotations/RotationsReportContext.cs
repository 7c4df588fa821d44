/*
 * Adds the required choice between the lineup and rotations report types to the shared report
 * context.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public sealed record RotationsReportContext : ReportContext
{
    public required RotationsReportType Type { get; init; }
}
