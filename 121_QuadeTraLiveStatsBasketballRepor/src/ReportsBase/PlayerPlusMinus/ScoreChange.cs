/*
 * Own and opponent points over some stretch; Difference subtracts them, e.g. 50 - 42 = 8.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus
{
    public class ScoreChange
    {
        public int OwnTeam { get; set; }
        public int OpponentTeam { get; set; }

        public int Difference => OwnTeam - OpponentTeam;

    }
}
