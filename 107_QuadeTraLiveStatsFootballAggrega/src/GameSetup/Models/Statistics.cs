/*
 * Mutable per-player competition counters: goals, plus wins, draws and losses overall and as
 * goalkeeper.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public class Statistics
    {
        public int Goals { get; set; }

        public int Wins { get; set; }

        public int Draws { get; set; }

        public int Losses { get; set; }

        public int WinsAsGk { get; set; }

        public int DrawsAsGk { get; set; }

        public int LossesAsGk { get; set; }
    }
}
