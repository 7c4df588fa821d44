/*
 * Immutable timing for a game action, combining its period, the game clock time and the real UTC
 * time.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameActionTimeInfo
    {
        public PeriodInfo Period { get; }
        public TimeSpan GameTime { get; }
        public DateTime ActualTimeUtc { get; }

        public GameActionTimeInfo(PeriodInfo period, TimeSpan gameTime, DateTime actualTimeUtc)
        {
            // Period must not be null; the two time values are value types and are stored as
            // given.
            Guard.ArgumentNotNull(period, nameof(period));
            
            Period = period;
            GameTime = gameTime;
            ActualTimeUtc = actualTimeUtc;
        }
    }
}
