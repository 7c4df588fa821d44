/*
 * A team name and its player rows, which start as an empty array rather than null until the
 * generator assigns the sorted players.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus
{
    public class TeamModel
    {
        public string Name { get; }

        public PlayerModel[] Players { get; set; }

        public TeamModel(string name)
        {
            this.Name = name;
            this.Players = new PlayerModel[0];
        }
    }
}
