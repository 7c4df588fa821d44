/*
 * Event recording that the game clock started, with the clock reading at that moment.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class ClockStartedEvent : IceHockeyEvent
    {
        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [ExcludeFromCodeCoverage]
        public ClockStartedEvent()
        {
        }

        /// <summary>
        /// The event has no IsRunning member; only its type tells it apart from ClockStoppedEvent,
        /// which has the same shape.
        /// </summary>
        public ClockStartedEvent(TimeSpan gameClock)
        {
            GameClock = gameClock;
        }
    }
}
