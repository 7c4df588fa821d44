/*
 * Event recording the game clock being set to a value, together with whether it is running and the
 * value it held before.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class ClockSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ClockSetEvent()
        {
        }

        /// <summary>
        /// Unlike ClockAdjustedEvent, this also records IsRunning. The new clock value precedes the
        /// old one, in the same order as ClockAdjustedEvent's constructor.
        /// </summary>
        public ClockSetEvent(bool isRunning, TimeSpan gameClock, TimeSpan oldGameClock)
        {
            IsRunning = isRunning;
            GameClock = gameClock;
            OldGameClock = oldGameClock;
        }

        [DataMember(Name = "isRunning")]
        public bool IsRunning { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "oldGameClock")]
        public TimeSpan OldGameClock { get; set; }
    }
}
