/*
 * Event recording an adjustment of the game clock, with the new value and the value it replaced.
 * For example, GameClock 12:30 with OldGameClock 12:45 records a 15-second change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class ClockAdjustedEvent : IceHockeyEvent
    {
        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "oldGameClock")]
        public TimeSpan OldGameClock { get; set; }

        [ExcludeFromCodeCoverage]
        public ClockAdjustedEvent()
        {
        }

        /// <summary>
        /// The new value comes first, then the old one; swapping the arguments inverts the recorded
        /// change.
        /// </summary>
        public ClockAdjustedEvent(TimeSpan gameClock, TimeSpan oldGameClock)
        {
            GameClock = gameClock;
            OldGameClock = oldGameClock;
        }
    }
}
