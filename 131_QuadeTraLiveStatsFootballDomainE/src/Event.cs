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
        protected Event()
        {
        }

        protected Event(string fixtureId, DateTime utcEventTime)
            : base(fixtureId, utcEventTime)
        {
        }
    }
}
