using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Domain.Events
{
    public interface IEvent : IObjectWithFixtureId
    {
        int SequenceNo { get; set; }
        DateTime UtcEventTime { get; set; }
    }

    /// <summary>
    /// Base for stored events; all four members are required when deserializing.
    /// </summary>
    [DataContract]
    public abstract class Event : IEvent
    {
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public string FixtureId { get; set; }

        /// <summary>
        /// Position of the event within its fixture's stream.
        /// </summary>
        [DataMember(IsRequired = true, Name = "sequenceNo")]
        public int SequenceNo { get; set; }

        [DataMember(IsRequired = true, Name = "utcEventTime")]
        public DateTime UtcEventTime { get; set; }

        [DataMember(IsRequired = true, Name = "metadata")]
        public EventMetadata Metadata { get; set; }

        /// <summary>
        /// SequenceNo and Metadata are left unset here and must be filled before storing.
        /// </summary>
        protected Event(string fixtureId, DateTime utcEventTime)
        {
            FixtureId = fixtureId;
            UtcEventTime = utcEventTime;
        }

        protected Event()
        {
        }

        /// <summary>
        /// Unlike the setter, this rejects null metadata.
        /// </summary>
        [Obsolete("Use property setter, Metadata is writable property.")]
        public void SetMetadata(EventMetadata metadata)
        {
            Guard.ArgumentNotNull(metadata, "metadata");
            Metadata = metadata;
        }
    }
}
