/*
 * Line-up statistics, adding nothing to the shared rotation statistics base.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class LineUpStatistics : RotationStatisticsBase
    {
    }
}
