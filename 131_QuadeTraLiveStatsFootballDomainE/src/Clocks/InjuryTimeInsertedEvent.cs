/*
 * Injury time inserted beside an existing action. With only the implicit constructor, every field
 * is set through properties.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Clocks
{
    [DataContract]
    public class InjuryTimeInsertedEvent : GameActionInsertedEvent
    {
        [DataMember(Name = "injuryTime")]
        public TimeSpan InjuryTime { get; set; }
    }
}
