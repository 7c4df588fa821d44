/*
 * Holds both teams' models for a rotations report, typed by the statistics each team carries; the
 * protected constructor means only derived report models create it.
 */
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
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
