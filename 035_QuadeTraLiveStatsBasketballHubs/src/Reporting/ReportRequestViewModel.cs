/*
 * Common request body for report generation, naming a fixture plus an optional language, name
 * format and time range. GetMatchTimeRange validates the requested range against the game rules
 * and turns it into a MatchTimeRange. It throws ArgumentOutOfRangeException when the periods are
 * out of order or a time lies outside its period.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	[DataContract]
	public class ReportRequestViewModel
	{
		[DataMember(IsRequired = true, Name = "fixtureId")] public string FixtureId { get; set; }

		[DataMember(IsRequired = false, Name = "language")] public LanguageDto? Language { get; set; }

		[DataMember(IsRequired = false, Name = "personNamesFormat")] public Basketball.DataContracts.NamesFormat? PersonNameFormat { get; set; }

		[DataMember(IsRequired = false, Name = "timeRange")] public GameTimeRangeViewModel TimeRange { get; set; }

		internal MatchTimeRange GetMatchTimeRange(GameRulesInfoDto gameRules)
		{
			// When no range is requested, null is returned without touching gameRules.
			if (TimeRange == null)
			{
				return null;
			}

			// An overtime start with a regular-period end is rejected, while a regular start with
			// an overtime end passes whatever the period numbers are.
			if (TimeRange.IsStartPeriodOvertime && !TimeRange.IsEndPeriodOvertime)
			{
				throw new ArgumentOutOfRangeException(nameof(TimeRange), Properties.Resources.Reporting_Overtime_period_should_go_after_regular_period);
			}

			if (TimeRange.IsStartPeriodOvertime == TimeRange.IsEndPeriodOvertime && TimeRange.StartPeriodNumber > TimeRange.EndPeriodNumber)
			{
				throw new ArgumentOutOfRangeException(nameof(TimeRange), Properties.Resources.Reporting_Start_period_number_should_be_greater_than_end_period_number);
			}

			var startPeriodLength = gameRules.PeriodLength(TimeRange.IsStartPeriodOvertime);

			// A missing start time defaults to the full period length. Example: with a 600000 ms
			// period, null gives 10:00, while 700000 throws below.
			var startPeriodTime = TimeSpan.FromMilliseconds(TimeRange.StartPeriodTimeInMilliseconds ?? (int)startPeriodLength.TotalMilliseconds);
			
			if (startPeriodTime < TimeSpan.Zero || startPeriodTime > startPeriodLength)
			{
				throw new ArgumentOutOfRangeException(nameof(TimeRange), Properties.Resources.Reporting_Start_period_time_should_be_between_zero_and_period_length);
			}

			var endPeriodLength = gameRules.PeriodLength(TimeRange.IsEndPeriodOvertime);
			
			// A missing end time defaults to zero, so omitting both times takes each period from
			// its full length down to zero.
			var endPeriodTime = TimeSpan.FromMilliseconds(TimeRange.EndPeriodTimeInMilliseconds ?? 0);

			if (endPeriodTime < TimeSpan.Zero || endPeriodTime > endPeriodLength)
			{
				throw new ArgumentOutOfRangeException(nameof(TimeRange), Properties.Resources.Reporting_End_period_time_should_be_between_zero_and_period_length);
			}

			return new MatchTimeRange
			{
				From = new PeriodTime(TimeRange.StartPeriodNumber, TimeRange.IsStartPeriodOvertime, startPeriodTime),
				To = new PeriodTime(TimeRange.EndPeriodNumber, TimeRange.IsEndPeriodOvertime, endPeriodTime)
			};
		}
	}
}
