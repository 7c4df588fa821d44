/*
 * Report model for the rotations summary: both teams carry RotationStatistics, passed straight to
 * the base model.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class RotationsReportModel : BaseRotationsReportModel<RotationStatistics>
    {
        public RotationsReportModel(TeamModel<RotationStatistics> team1, TeamModel<RotationStatistics> team2) : base(team1, team2)
        {
        }
    }
}
