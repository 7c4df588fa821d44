using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    /// <summary>
    /// Data transfer object (DTO) for clock state
    /// </summary>
    public class Clock : Equatable
    {
        /// <summary>
        /// Current game clock
        /// </summary>
        public TimeSpan GameClock { get; }

        /// <summary>
        /// Indicates whether the clock is running
        /// </summary>
        public bool IsRunning { get; }

        /// <summary>
        /// Indicates whether the pre-game countdown is set
        /// </summary>
        public bool IsPreGameCountdownSet { get; }

        /// <summary>
        /// The time stamp of the most recent update to this clock in UTC
        /// </summary>
        public DateTime LastUpdatedTimeStampUtc { get; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="gameClock">
        /// <see cref="GameClock"/>
        /// </param>
        /// <param name="isRunning">
        /// <see cref="IsRunning"/>
        /// </param>
        /// <param name="isPreGameCountdownSet">
        /// <see cref="IsPreGameCountdownSet"/>
        /// </param>
        /// <param name="lastUpdatedTimeStampUtc">
        /// <see cref="LastUpdatedTimeStampUtc"/>
        /// </param>
        public Clock(TimeSpan gameClock, bool isRunning, bool isPreGameCountdownSet, DateTime lastUpdatedTimeStampUtc)
        {
            // Stores values as given; a running clock is not advanced here, so readers use
            // LastUpdatedTimeStampUtc to work out elapsed time.
            GameClock = gameClock;
            IsRunning = isRunning;
            IsPreGameCountdownSet = isPreGameCountdownSet;
            LastUpdatedTimeStampUtc = lastUpdatedTimeStampUtc;
        }

        /// <summary>
        /// The timestamp is part of equality, so two clocks with the same time and running state
        /// but different update times are not equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return GameClock;
            yield return IsRunning;
            yield return IsPreGameCountdownSet;
            yield return LastUpdatedTimeStampUtc;
        }
    }
}
