/*
 * Event recording a pre-game countdown being set to a clock value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Clocks
{

    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class PreGameCountdownSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PreGameCountdownSetEvent()
        {
        }

        public PreGameCountdownSetEvent(TimeSpan gameClock)
        {
            GameClock = gameClock;
        }

        [DataMember(Name= "gameClock")]
        public TimeSpan GameClock { get; set; }

        /// <summary>
        /// Has no setter and always returns true, so every instance reports a running countdown
        /// however it was built.
        /// </summary>
        [DataMember(Name ="isRunning")]
        public bool IsRunning => true;
    }
}
