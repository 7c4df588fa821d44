/*
 * Event recording the initial setup of the game clock to a starting value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class ClockSetUpEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ClockSetUpEvent() { }

        public ClockSetUpEvent(TimeSpan gameClock)
        {
            GameClock = gameClock;
            // Set explicitly, so a clock set up through this constructor is recorded as stopped.
            // The parameterless constructor also leaves it false, the bool default.
            IsRunning = false;
        }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "isRunning")]
        public bool IsRunning { get; set; }
    }
}
