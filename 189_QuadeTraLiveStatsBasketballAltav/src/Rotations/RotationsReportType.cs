/*
 * Selects between the rotations report and the line-up report.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public enum RotationsReportType
    {
        Rotations,
        LineUp
    }
}
