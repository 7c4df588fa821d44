/*
 * Mutable running totals for both teams, settable only inside this assembly.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreAggregator.Models
{
    public class Score
    {
        public int Team1Score { get; internal set; }
        public int Team2Score { get; internal set; }
    }
}
