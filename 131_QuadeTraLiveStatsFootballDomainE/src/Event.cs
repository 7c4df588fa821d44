using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// Base of every football domain event; it is a domain event of the shared event store.
    /// </summary>
    [DataContract]
    public abstract class Event : LiveStats.Domain.Events.Event
    {
        /// <summary>
        /// The aggregate that published the event; the football aggregates set it to the fixture id.
        /// </summary>
        [DataMember(Name = "aggregateId")]
        public string AggregateId { get; set; }

        protected Event()
        {
        }

        protected Event(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
