/*
 * Points for and against during a span. Difference is own points minus opponent points.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus
{
    public class ScoreChange
    {
        public int OwnTeam { get; set; }

        public int OpponentTeam { get; set; }

        public int Difference => this.OwnTeam - this.OpponentTeam;
    }
}
