/*
 * Points gained by a side and by its opponent; a score of 50 to 42 gives a Difference of 8.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.PlayerPlusMinus
{
    public class ScoreChange
    {
        public int OwnTeam { get; set; }
        public int OpponentTeam { get; set; }

		public int Difference => OwnTeam - OpponentTeam;
	}
}
