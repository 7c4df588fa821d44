/*
 * Line-up statistics type that adds nothing to the rotation statistics base.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class LineUpStatistics : RotationStatisticsBase
{
}
