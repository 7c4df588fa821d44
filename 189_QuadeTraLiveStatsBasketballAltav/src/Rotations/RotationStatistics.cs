/*
 * Extends the rotation totals with the game-time span a rotation covered, formatted for display.
 * SetGameTime must run before the From/To strings are read. A null start means the start of the
 * game. A null end stays open unless the latest known time shows a zero clock in the last period.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class RotationStatistics : RotationStatisticsBase
    {
        private readonly TimeSpan periodLength;

        private readonly Period lastPeriod;
        private GameTime from;
        private GameTime to;

        public TimeSpan FromMatchTime { get; private set; }

        public RotationStatistics(GameRulesInfoDto gameRules, Period lastPeriod)
        {
            periodLength = gameRules.PeriodLength;
            this.lastPeriod = lastPeriod;
        }

        public void SetGameTime(
            GameTime fromTime,
            GameTime toTime,
            GameTime latestKnownGameTime)
        {
            from = fromTime;
            // Without an explicit end, the span is closed only when the latest known time is 0:00
            // in the last period; otherwise `to` keeps whatever value it already had.
            if (toTime != null)
                to = toTime;
            else if (latestKnownGameTime.PeriodTime.Time == TimeSpan.Zero && latestKnownGameTime.PeriodTime.Period.Equals(lastPeriod))
                to = latestKnownGameTime;
            // A missing start counts as match time zero.
            FromMatchTime = from == null ? TimeSpan.Zero : from.MatchTime;
        }

        /// <summary>
        /// A missing start shows period "1" and, below, the full period length as its clock.
        /// </summary>
        public string FromPeriod { get { return from == null ? "1" : GetPeriodString(from.PeriodTime.Period); } }

        /// <summary>
        /// An open span shows the last period with "-" as its time.
        /// </summary>
        public string ToPeriod { get { return to == null ? GetPeriodString(lastPeriod) : GetPeriodString(to.PeriodTime.Period); } }
        
        public string FromTime { get { return from == null ? Extensions.ToGameTimeString(periodLength) : from.PeriodTime.Time.ToGameTimeString(); } }

        public string ToTime { get { return to == null ? "-" : to.PeriodTime.Time.ToGameTimeString(); } }

        private string GetPeriodString(Period period)
        {
            // No "+" folding here; OT7 shows the abbreviation followed by "7", unlike
            // QuarterByQuarterModel.GetPeriodDisplayName.
            var number = period.Number.ToString();
            return period.IsOvertime
                ? Resources.OvertimePeriodAbbreviation + number
                : number;
        }
    }
}
