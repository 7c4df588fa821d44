/*
 * Abstract base for domain events, implementing IEvent. Fixture id, UTC event time and sequence
 * number are required members, so a payload missing any of them fails deserialization; Metadata is
 * optional.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.DataContracts.Events
{
    [DataContract]
    public abstract class Event : IEvent
    {
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(IsRequired = true, Name = "utcEventTime")]
        public DateTime UtcEventTime { get; set; }

        [DataMember(IsRequired = true, Name = "sequenceNo")]
        public int SequenceNo { get; set; }

        [DataMember(Name = "metadata")]
        public EventMetadata Metadata { get; set; }
    }
}
