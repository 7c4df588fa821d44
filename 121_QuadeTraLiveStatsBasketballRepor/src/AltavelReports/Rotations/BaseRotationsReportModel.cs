/*
 * Shared base for rotation reports: two team models whose statistics entries are all of type T,
 * set once through the protected constructor.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class BaseRotationsReportModel<T> : ReportModelBase where T : RotationStatisticsBase
    {
        public TeamModel<T> Team1 { get; }
        public TeamModel<T> Team2 { get; }

        protected BaseRotationsReportModel(TeamModel<T> team1, TeamModel<T> team2)
        {
            Team1 = team1;
            Team2 = team2;
        }
    }
}
