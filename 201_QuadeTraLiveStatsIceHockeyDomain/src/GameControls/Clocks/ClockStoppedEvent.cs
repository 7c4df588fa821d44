/*
 * Event recording that the game clock stopped, with the clock reading at that moment. Its shape
 * matches ClockStartedEvent, so only the event type tells them apart.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class ClockStoppedEvent : IceHockeyEvent
    {
        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [ExcludeFromCodeCoverage]
        public ClockStoppedEvent()
        {
        }

        public ClockStoppedEvent(TimeSpan gameClock)
        {
            GameClock = gameClock;
        }
    }
}
