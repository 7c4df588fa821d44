/*
 * Rotations report model fixed to line-up statistics; it passes both teams straight to the base.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class LineUpAnalysisReportModel : BaseRotationsReportModel<LineUpStatistics>
{
    public LineUpAnalysisReportModel(TeamModel<LineUpStatistics> team1, TeamModel<LineUpStatistics> team2) : base(team1, team2)
    {
    }
}
