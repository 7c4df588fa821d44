/*
 * Immutable snapshot of which stats are flagged unreliable and when that was last set, in both
 * real time and game time.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    public class StatsCaptureStatus
    {
        public StatsTypes UnreliableStats { get; }

        public DateTime? LastUpdatedActualTimeUtc { get; }

        public GameTime LastUpdatedGameTime { get; }

        /// <summary>
        /// Leaves every property at its default, so LastUpdatedActualTimeUtc is null.
        /// </summary>
        public StatsCaptureStatus()
        {
        }

        public StatsCaptureStatus(DateTime actualTimeUtc, GameTime gameTime, StatsTypes unreliableStats)
        {
            UnreliableStats = unreliableStats;
            LastUpdatedActualTimeUtc = actualTimeUtc;
            LastUpdatedGameTime = gameTime;
        }
    }
}
