/*
 * Selects between two rotations report variants: rotations and line-up.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public enum RotationsReportType
{
    Rotations,
    LineUp
}
