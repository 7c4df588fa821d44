using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Domain.Events
{
    /// <summary>
    /// Base for stored domain events; FixtureId, SequenceNo, UtcEventTime and Metadata come from the
    /// contracts' Event, so the event store and the EventDispatcher take these events too.
    /// </summary>
    [DataContract]
    public abstract class Event : DataContracts.Events.Event, IEvent
    {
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
