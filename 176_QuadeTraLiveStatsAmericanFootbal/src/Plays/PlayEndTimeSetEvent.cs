using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays
{
    /// <summary>
    /// Sets the game clock at the play's end.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PlayEndTimeSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "gameClock")] public TimeSpan GameClock { get; set; }

        /// <summary>
        /// The clock in whole milliseconds, as the play stores it.
        /// </summary>
        public uint? GetGameClockMs()
        {
            return (uint) GameClock.TotalMilliseconds;
        }
    }
}
