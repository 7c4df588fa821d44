/*
 * Rotations report whose team entries carry start and end game times in addition to the base
 * statistics.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class RotationsReportModel : BaseRotationsReportModel<RotationStatistics>
    {
        public RotationsReportModel(TeamModel<RotationStatistics> team1, TeamModel<RotationStatistics> team2)
            : base(team1, team2)
        {
        }
    }
}
