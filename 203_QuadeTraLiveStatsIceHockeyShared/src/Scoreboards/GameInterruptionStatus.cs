using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    /// <summary>
    /// The setters are public although equality is by value, so a change after it is stored in a
    /// hashed collection breaks lookups.
    /// </summary>
    public class GameInterruptionStatus : Equatable
    {
        /// <summary>
        /// Represents the game interruption reason
        /// </summary>
        public Domain.Shared.Enums.GameInterruptionReason Reason { get; set; }

        /// <summary>
        /// The duration of this stoppage
        /// </summary>
        public TimeSpan? Duration { get; set; }
        
        /// <summary>
        /// The clock at the time the interruption was applied
        /// </summary>
        public TimeSpan GameClock { get; set; }

        public GameInterruptionStatus(Domain.Shared.Enums.GameInterruptionReason reason, TimeSpan? duration, TimeSpan gameClock)
        {
            Reason = reason;
            Duration = duration;
            GameClock = gameClock;
        }

        /// <summary>
        /// GameClock is left out, so the same reason and duration at a different clock count as
        /// equal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Reason;
            yield return Duration;
        }
    }
}
