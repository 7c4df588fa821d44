/*
 * Time stamp of a game action: its period, game clock value and real UTC time, built either from
 * separate values or from a ClockTime; DtoExtensions turns it into a domain GameTime.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Core;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class GameActionTimeInfo
    {
        public PeriodInfo Period { get; }
        public TimeSpan GameTime { get; }
        public DateTime ActualTimeUtc { get; }

        public GameActionTimeInfo(PeriodInfo period, TimeSpan gameTime, DateTime actualTimeUtc)
        {
            Guard.ArgumentNotNull(period, nameof(period));

            Period = period;
            GameTime = gameTime;
            ActualTimeUtc = actualTimeUtc;
        }

        /// <summary>
        /// Copies game time and actual time out of the clock reading; both arguments are guarded
        /// against null first.
        /// </summary>
        public GameActionTimeInfo(PeriodInfo period, ClockTime clockTime)
        {
            Guard.ArgumentNotNull(period, nameof(period));
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            Period = period;
            GameTime = clockTime.GameTime;
            ActualTimeUtc = clockTime.ActualTimeUtc;
        }
    }
}
