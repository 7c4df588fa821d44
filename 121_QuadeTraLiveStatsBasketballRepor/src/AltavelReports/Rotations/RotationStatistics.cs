/*
 * Rotation statistics that also record when a rotation started and ended, and turn those game
 * times into period and clock strings for the report. SetGameTime must be called before reading
 * the From and To values. Until then both times are null, so the display falls back to period 1,
 * the full period length and a dash.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class RotationStatistics : RotationStatisticsBase
    {
        private TimeSpan periodLength;
        private readonly Period lastPeriod;
        private GameTime from;
        private GameTime to;
        public TimeSpan FromMatchTime { get; private set; }

        public RotationStatistics(GameRulesInfoDto gameRules, Period lastPeriod)
        {
            this.periodLength = gameRules.PeriodLength;
            this.lastPeriod = lastPeriod;
        }

        public void SetGameTime(GameTime fromTime, GameTime toTime, GameTime latestKnownGameTime)
        {
            from = fromTime;
            if (toTime != null)
            {
                to = toTime;
            }
            else
            {
                // With no end time, the rotation gets an end only when the latest known time is
                // zero in the last period, meaning that period's clock ran out. Otherwise to keeps
                // its earlier value, which is null on a first call.
                if (latestKnownGameTime.PeriodTime.Time == TimeSpan.Zero &&
                    latestKnownGameTime.PeriodTime.Period.Equals(lastPeriod))
                {
                    to = latestKnownGameTime;
                }
            }

            // A null start means the rotation began at the start of the game, so the match offset
            // is zero.
            this.FromMatchTime = from == null ? TimeSpan.Zero : from.MatchTime;
        }

        public string FromPeriod
        {
            get
            {
                if (from == null) return "1";
                return GetPeriodString(from.PeriodTime.Period);
            }
        }

        public string ToPeriod => to == null ? GetPeriodString(lastPeriod) : GetPeriodString(to.PeriodTime.Period);

        public string FromTime => from == null ? periodLength.ToGameTimeString() : from.PeriodTime.Time.ToGameTimeString();

        public string ToTime => to == null ? "-" : to.PeriodTime.Time.ToGameTimeString();

        private string GetPeriodString(Period period)
        {
            var periodString = period.Number.ToString();

            // Overtime periods get the resource abbreviation in front, so the first overtime shows
            // as that abbreviation followed by 1.
            return period.IsOvertime
                ? Resources.OvertimePeriodAbbreviation + periodString
                : periodString;
        }
    }
}
