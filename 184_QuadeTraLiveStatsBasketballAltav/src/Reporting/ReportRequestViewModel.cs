/*
 * Describes a report request and converts its optional time range into a MatchTimeRange.
 * GetMatchTimeRange checks the order of the two periods, fills in missing times from the game
 * rules' period length, and checks each time against its own period's length. Any range that fails
 * a check throws ArgumentOutOfRangeException.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    using System;
    using System.Runtime.Serialization;

    using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
    using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
    using QuadeTra.LiveStats.DataContracts;
    using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;
    using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

    [DataContract]
    public class ReportRequestViewModel
    {
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(IsRequired = false, Name = "language")]
        public LanguageDto? Language { get; set; }

        [DataMember(IsRequired = false, Name = "personNamesFormat")]
        public NamesFormat? PersonNameFormat { get; set; }

        [DataMember(IsRequired = false, Name = "timeRange")]
        public GameTimeRangeViewModel TimeRange { get; set; }

        /// <summary>
        /// Returns null when no range was sent, and gameRules is only consulted when a range is
        /// present.
        /// </summary>
        internal MatchTimeRange GetMatchTimeRange(GameRulesInfoDto gameRules)
        {
            if (TimeRange == null)
            {
                return null;
            }

            // overtime should go after regular period
            if (TimeRange.IsStartPeriodOvertime && !TimeRange.IsEndPeriodOvertime)
            {
                throw new ArgumentOutOfRangeException(nameof(TimeRange), Resources.Reporting_Overtime_period_should_go_after_regular_period);
            }

            // start period should be <= end period
            if (TimeRange.IsStartPeriodOvertime == TimeRange.IsEndPeriodOvertime && TimeRange.StartPeriodNumber > TimeRange.EndPeriodNumber)
            {
                // This check only applies when both ends are the same kind. A regular start with
                // an overtime end skips it, so a range from period 4 to overtime 1 is accepted.
                throw new ArgumentOutOfRangeException(nameof(TimeRange), Resources.Reporting_Start_period_number_should_be_greater_than_end_period_number);
            }

            var startPeriodLength = gameRules.PeriodLength(TimeRange.IsStartPeriodOvertime);
            // A missing start time defaults to the start period's full length. For example, if
            // PeriodLength gives 10 minutes, the start becomes 600000 ms, which passes the check
            // below because it equals the upper bound.
            var startPeriodTime = TimeSpan.FromMilliseconds(TimeRange.StartPeriodTimeInMilliseconds ?? (int)startPeriodLength.TotalMilliseconds);

            if (startPeriodTime < TimeSpan.Zero || startPeriodTime > startPeriodLength)
            {
                throw new ArgumentOutOfRangeException(nameof(TimeRange), Resources.Reporting_Start_period_time_should_be_between_zero_and_period_length);
            }

            var endPeriodLength = gameRules.PeriodLength(TimeRange.IsEndPeriodOvertime);
            // A missing end time defaults to zero. The end is checked against its own period's
            // length, which may differ from the start's when one end is overtime.
            var endPeriodTime = TimeSpan.FromMilliseconds(TimeRange.EndPeriodTimeInMilliseconds ?? 0);

            if (endPeriodTime < TimeSpan.Zero || endPeriodTime > endPeriodLength)
            {
                throw new ArgumentOutOfRangeException(nameof(TimeRange), Resources.Reporting_End_period_time_should_be_between_zero_and_period_length);
            }

            return new MatchTimeRange
            {
                From = new PeriodTime(TimeRange.StartPeriodNumber, TimeRange.IsStartPeriodOvertime, startPeriodTime),

                To = new PeriodTime(TimeRange.EndPeriodNumber, TimeRange.IsEndPeriodOvertime, endPeriodTime),
            };
        }
    }
}
