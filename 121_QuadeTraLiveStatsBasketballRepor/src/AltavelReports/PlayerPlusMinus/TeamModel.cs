/*
 * A named team with its player models; Players starts as an empty array rather than null.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.PlayerPlusMinus
{
    public class TeamModel
    {
        public string Name { get; }
        public PlayerModel[] Players { get; set; }

        public TeamModel (string name)
        {
            this.Name = name;
            this.Players = new PlayerModel[] {};
        }
    }
}
