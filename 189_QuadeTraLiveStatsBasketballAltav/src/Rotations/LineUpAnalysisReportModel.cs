/*
 * Report model for line-up analysis: both teams carry LineUpStatistics, passed straight to the
 * base model.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class LineUpAnalysisReportModel : BaseRotationsReportModel<LineUpStatistics>
    {
        public LineUpAnalysisReportModel(TeamModel<LineUpStatistics> team1, TeamModel<LineUpStatistics> team2) : base(team1, team2)
        {
        }
    }
}
