using System;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions
{
	public static class TimeSpanExtensions
	{
		/// <summary>
		/// The game clock counts down. For example, a 20-minute period showing 12:30 gives 7:30
		/// elapsed.
		/// </summary>
		public static TimeSpan ToElapsedGameClock(this TimeSpan gameClock, bool isOvertime, int periodLengthMinutes, int overtimeLengthMinutes)
		{
			return TimeSpan.FromMinutes(isOvertime ? overtimeLengthMinutes : periodLengthMinutes) - gameClock;
		}

		/// <summary>
		/// the amount of time between two times in the game, passing from one period onto another
		/// </summary>
		/// <param name="gameClockFrom">the game clock at the first time of the duration</param>
		/// <param name="periodSequenceNumberFrom">the period sequence number at the first pass time of the duration</param>
		/// <param name="gameClockTo">the game clock at the second time of the duration</param>
		/// <param name="periodSequenceNumberTo">the period sequence number at the second pass time of the duration</param>
		/// <param name="numberOfRegularPeriods">the number of regular periods in the game</param>
		/// <param name="periodLengthMinutes">the length in minutes of regular periods in a game</param>
		/// <param name="overtimeLengthMinutes">the length in minutes of overtime periods in a game</param>
		/// <param name="numberOfOvertimePeriods">the number of overtime periods in a game</param>
		/// <param name="unlimitedOvertimes">true if there are unlimited overtime periods</param>
		public static TimeSpan GetDurationBetweenTwoGameClocks(this TimeSpan gameClockFrom, int periodSequenceNumberFrom, TimeSpan gameClockTo, int periodSequenceNumberTo, int numberOfRegularPeriods, int periodLengthMinutes, int overtimeLengthMinutes, int numberOfOvertimePeriods, bool unlimitedOvertimes)
		{
			// Within one period the clock counts down, so 15:00 to 12:00 gives 3:00. If To is
			// later on the clock, the result is negative.
			if (periodSequenceNumberFrom == periodSequenceNumberTo) {
				return gameClockFrom - gameClockTo;
			}

			// Starts with the time left in the From period. It adds the full length of each period
			// entered, then subtracts the time left in the To period. Example with 20-minute
			// periods: 5:00 in period 1 to 18:00 in period 2 is 5 + 20 - 18 = 7 minutes.
			var duration = gameClockFrom;
			for (var period = periodSequenceNumberFrom; period < periodSequenceNumberTo; period++)
			{
				// Each pass adds the length of period + 1. That period is regular while period <
				// numberOfRegularPeriods.
				if (period < numberOfRegularPeriods)
				{
					duration += TimeSpan.FromMinutes(periodLengthMinutes);
				}
				else if (period < numberOfRegularPeriods + numberOfOvertimePeriods || unlimitedOvertimes)
				{
					duration += TimeSpan.FromMinutes(overtimeLengthMinutes);
				}
			}
			return duration - gameClockTo;
		}

		/// <summary>
		/// This bumps seconds up via ceiling function so that partial seconds are reported as whole seconds
		/// </summary>
		/// <param name="fromMilliseconds">should ceiling/rounding be done based on seconds or milliseconds</param>
		public static TimeSpan ToReportTime(this TimeSpan timeSpan, bool fromMilliseconds = false)
		{
			// Any fraction rounds up, so 12.2 seconds becomes 13. Negatives move toward zero: -1.5
			// becomes -1.
			if(!fromMilliseconds)
				return TimeSpan.FromSeconds(Math.Ceiling(timeSpan.TotalSeconds));

			// Any sub-millisecond fraction rounds up, so 1.0004 ms becomes 2 ms.
			return TimeSpan.FromMilliseconds(Math.Ceiling(timeSpan.TotalMilliseconds));
		}

        /// <summary>
        /// Floors, so negatives move away from zero: -0.5 seconds becomes -1 second.
        /// </summary>
        public static TimeSpan RoundDown(this TimeSpan timeSpan)
        {
            //rounds down the seconds to avoid 59:60.
            return TimeSpan.FromSeconds(Math.Floor(timeSpan.TotalSeconds));
        }

        /// <summary>
        /// Drops the fraction toward zero, so -0.5 seconds becomes zero, unlike RoundDown.
        /// </summary>
        public static TimeSpan StripMilliseconds(this TimeSpan time) => new TimeSpan(time.Days, time.Hours, time.Minutes, time.Seconds);
    }
}
