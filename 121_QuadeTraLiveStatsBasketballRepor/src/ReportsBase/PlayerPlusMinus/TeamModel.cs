/*
 * A team's display name and its players, empty until the helper sets them.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus
{
    public class TeamModel(string name)
    {
        public string Name { get; } = name;

        public PlayerModel[] Players { get; set; } = [];
    }
}
