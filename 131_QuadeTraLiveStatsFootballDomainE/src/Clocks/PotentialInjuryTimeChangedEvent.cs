using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Clocks
{
    /// <summary>
    /// The injury time expected so far, counted from GameTime.
    /// </summary>
    [DataContract]
    public class PotentialInjuryTimeChangedEvent : InGameEvent
    {
        [DataMember(Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }
    }
}
