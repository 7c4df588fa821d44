/*
 * One on-court stretch between two match times, with the substitution IDs that opened and closed
 * it, each null where none applies.
 */
using System;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    public class PlayerOnCourtInterval
    {
        public TimeSpan From { get; }
        
        public int? FromSubId { get; }
        
        public TimeSpan To { get; }
        
        public int? ToSubId { get; }

        public TimeSpan PlayingTime => ToInternalTimeSpan(To) - ToInternalTimeSpan(From);

        public PlayerOnCourtInterval(TimeSpan from, TimeSpan to, int? fromSubId, int? toSubId)
        {
            From = from;
            To = to;
            FromSubId = fromSubId;
            ToSubId = toSubId;
        }

        /// <summary>
        /// Rebuilds a span from its whole minutes, seconds and milliseconds before subtracting, so
        /// ticks finer than a millisecond are dropped; 12:34.5678 becomes 12:34.567.
        /// </summary>
        private static TimeSpan ToInternalTimeSpan(TimeSpan timeSpan) => ((int)timeSpan.TotalMinutes).Minutes()
            .Add(timeSpan.Seconds.Seconds())
            .Add(timeSpan.Milliseconds.Milliseconds());
    }
}
