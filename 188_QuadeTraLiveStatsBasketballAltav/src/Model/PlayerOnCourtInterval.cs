/*
 * Holds one stint on court between two match times, with the substitution ids that opened and
 * closed it, and measures its length in whole seconds.
 */
using System;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    public class PlayerOnCourtInterval
    {
        public TimeSpan From { get; }

        public int? FromSubId { get; }

        public TimeSpan To { get; }

        public int? ToSubId { get; }

        /// <summary>
        /// Each end is rounded before subtracting: 1:00.400 to 2:30.700 becomes 1:00 to 2:31, so
        /// the stint lasts 1:31.
        /// </summary>
        public TimeSpan PlayingTime => WithoutMilliseconds(To) - WithoutMilliseconds(From);

        public PlayerOnCourtInterval(TimeSpan from, TimeSpan to, int? fromSubId, int? toSubId)
        {
            From = from;
            To = to;

            FromSubId = fromSubId;
            ToSubId = toSubId;
        }

        private static TimeSpan WithoutMilliseconds(TimeSpan timeSpan)
        {
            var minutes = (int)timeSpan.TotalMinutes;
            var seconds = timeSpan.Seconds;

            // Only more than 500 ms rounds up; exactly 500 rounds down.
            if (timeSpan.Milliseconds > 500)
            {
                seconds += 1;
            }

            return minutes.Minutes().Add(seconds.Seconds());
        }
    }
}
