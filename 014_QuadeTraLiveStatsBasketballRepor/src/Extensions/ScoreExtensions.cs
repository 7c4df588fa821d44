/*
 * Treats the period scores as running totals and turns them into the points scored within each
 * period, as strings for the scoresheet. Any value a result needs that is null gives an empty
 * string.
 */
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Points;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class ScoreExtensions
    {
        public static string GetFirstQuarterScoring(this Score score)
        {
            // The first period needs no subtraction, because its running total is its own points.
            if (score.FirstPeriodScore == null)
                return string.Empty;

            return score.FirstPeriodScore.Value.ToString();
        }

        public static string GetSecondQuarterScoring(this Score score)
        {
            if (score.SecondPeriodScore == null || score.FirstPeriodScore == null)
                return string.Empty;
            // Subtracts the previous running total, so 20 after the first period and 45 after the
            // second prints 25.
            return (score.SecondPeriodScore.Value - score.FirstPeriodScore.Value).ToString();
        }

        public static string GetThirdQuarterScoring(this Score score)
        {
            if (score.ThirdPeriodScore == null || score.SecondPeriodScore == null)
                return string.Empty;
            return (score.ThirdPeriodScore.Value - score.SecondPeriodScore.Value).ToString();
        }

        public static string GetFourthQuarterScoring(this Score score)
        {
            if (score.FourthPeriodScore == null || score.ThirdPeriodScore == null)
                return string.Empty;
            return (score.FourthPeriodScore.Value - score.ThirdPeriodScore.Value).ToString();
        }

        public static string GetOvertimesScoring(this Score score, bool isGameEnded)
        {
            if (!isGameEnded)
                return string.Empty;
            if (score.FourthPeriodScore == null || score.OvertimesScore.Count == 0)
                return string.Empty;
            // Overtime is shown only once the game has ended, as one combined figure: the last
            // overtime's running total minus the fourth period's. For example, 80 after the fourth
            // period and 92 after the last overtime prints 12.
            return (score.OvertimesScore.Last() - score.FourthPeriodScore.Value).ToString();
        }
    }
}
