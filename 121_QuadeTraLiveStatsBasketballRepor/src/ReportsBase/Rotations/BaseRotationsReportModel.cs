/*
 * Generic report model that holds both teams' rotation data, typed by the kind of statistics each
 * TeamModel carries.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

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
