/*
 * Carries both teams' data into the start list template; the generator sets the inherited IsRtl
 * and NamesFormat after construction.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.StartList
{
    public class StartListModel : ReportModelBase
    {
        public TeamModel Team1Data { get; }

        public TeamModel Team2Data { get; }

        public StartListModel(TeamModel team1Data, TeamModel team2Data)
        {
            Team1Data = team1Data;
            Team2Data = team2Data;
        }
    }
}
