namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.StartList;

/// <summary>The start list view's model: both teams' rosters with their season statistics.</summary>
public class StartListModel : ReportModelBase
{
    public TeamModel Team1 { get; }

    public TeamModel Team2 { get; }

    public StartListModel(TeamModel team1, TeamModel team2)
    {
        Team1 = team1;
        Team2 = team2;
    }
}
