using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Clocks
{
    /// <summary>
    /// The game clock was set from GameTime to NewGameTime.
    /// </summary>
    [DataContract]
    public class ClockSetEvent : Event
    {
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        [DataMember(Name = "gameTime")]
        public TimeSpan GameTime { get; set; }

        [DataMember(Name = "newGameTime")]
        public TimeSpan NewGameTime { get; set; }
    }
}
