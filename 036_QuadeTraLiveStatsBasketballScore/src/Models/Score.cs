/*
 * Mutable running point totals for the two teams, both starting at zero.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    public class Score
    {
        public int Team1Score { get; set; }
        public int Team2Score { get; set; }
    }
}
