/*
 * Selects the rotations report or the line-up report.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public enum RotationsReportType
    {
        Rotations = 0,
        LineUp = 1,
    }
}
