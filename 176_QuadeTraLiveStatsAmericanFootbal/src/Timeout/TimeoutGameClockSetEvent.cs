/*
 * Event carrying a timeout's GameClock as a TimeSpan, serialized as "gameClock"; the parameterless
 * constructor leaves it at TimeSpan.Zero.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Timeout
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TimeoutGameClockSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "gameClock")] public TimeSpan GameClock { get; set; }

        public TimeoutGameClockSetEvent()
        {
        }

        public TimeoutGameClockSetEvent(TimeSpan gameClock)
        {
            GameClock = gameClock;
        }
    }
}
