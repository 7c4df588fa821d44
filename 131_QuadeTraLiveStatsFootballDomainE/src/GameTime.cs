using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// A point of the match clock as events carry it: the phase and the time within it.
    /// </summary>
    [DataContract]
    public class GameTime
    {
        [DataMember(Name = "phase")]
        public Phase Phase { get; set; }

        [DataMember(Name = "time")]
        public TimeSpan Time { get; set; }

        public GameTime()
        {
        }

        public GameTime(Phase phase, TimeSpan time)
        {
            Phase = phase;
            Time = time;
        }
    }
}
