/*
 * Derives scoresheet data from periods: the ink colour a period is drawn in, ordering tests
 * between two periods, and the minutes left in a period when it was taken. The ordering helpers go
 * through Period.CompareTo, while Is compares the number and overtime flag directly.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class PeriodExtensions
    {
        public static Color GetForegroundColor(this Period period,ScoresheetConfiguration configuration)
        {
            return GetForegroundColor(period.Number, period.IsOvertime, configuration);
        }

        private static Color GetForegroundColor(int periodNumber,bool isOvertime,ScoresheetConfiguration configuration)
        {
            // Regular periods 1 to 4 each get their own ink, and any overtime gets the overtime
            // ink whatever its number. A non-overtime number outside 1 to 4, such as 5 or 0, falls
            // through to black.
            return (periodNumber, isOvertime) switch
            {
                (1, false) => configuration.ReportInk.FirstPeriodInk,
                (2, false) => configuration.ReportInk.SecondPeriodInk,
                (3, false) => configuration.ReportInk.ThirdPeriodInk,
                (4, false) => configuration.ReportInk.FourthPeriodInk,
                (_, true) => configuration.ReportInk.OvertimePeriodsInk,
                _ => configuration.ReportInk.BlackInk
            };
        }

        /// <summary>
        /// These helpers test CompareTo against exactly 1, 0 or -1.
        /// </summary>
        public static bool IsAfter(this Period period1, Period period2) => period1.CompareTo(period2) == 1;

        public static bool IsExactOrAfter(this Period period1, Period period2) => period1.CompareTo(period2) is 0 or 1;

        public static bool IsBefore(this Period period1, Period period2) => period1.CompareTo(period2) == -1;

        public static bool IsExactOrBefore(this Period period1, Period period2) => period1.CompareTo(period2) is 0 or -1;

        public static bool Is(this Period period1, Period period2) => Is(period1, period2.Number, period2.IsOvertime);

        public static bool Is(this Period period, int number, bool overtime) => period.Number == number && period.IsOvertime == overtime;
        
        /// <summary>
        /// Find the time the period was taken at (i.e. how many minutes into the period the period was requested from)
        /// </summary>
        public static int? TakenAtTime(this PeriodTime period, IGameRuleset rules)
        {
            // Lengths become whole minutes by integer division, so a 600-second period gives 10
            // and a 630-second one also gives 10.
            var periodLength = period.Period.IsOvertime
                ? rules.Game.OverTimePeriodLengthInSeconds.Value / 60
                : rules.Game.PeriodLengthInSeconds.Value / 60;
            var timePlayed = period.Time?.Minutes;
            // A null Time makes the result null. Otherwise a 10-minute period with Time.Minutes of
            // 4 returns 6.
            return periodLength - timePlayed;
        }
    }
}
