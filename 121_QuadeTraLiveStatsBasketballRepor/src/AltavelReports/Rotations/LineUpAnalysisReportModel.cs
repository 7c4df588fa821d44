/*
 * Rotations report variant whose team entries carry only the base rotation statistics, with no
 * game-time range.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class LineUpAnalysisReportModel : BaseRotationsReportModel<LineUpStatistics>
    {
        public LineUpAnalysisReportModel(TeamModel<LineUpStatistics> team1, TeamModel<LineUpStatistics> team2)
            : base(team1, team2)
        {
        }
    }
}
