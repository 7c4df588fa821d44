/*
 * Carries a batch of events for one fixture, routed on the fixture id. Both members are required
 * on deserialization, and the constructor keeps the given array without copying it.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.DataContracts.Events
{
    [DataContract]
    public class EventEnvelope : IEventEnvelope
    {
        [DataMember(Name = "fixtureId", IsRequired = true)]
        [RouteOn]
        public string FixtureId { get; set; }

        [DataMember(Name = "events", IsRequired = true)]
        public Event[] Events { get; set; }

        public EventEnvelope(string fixtureId, Event[] events)
        {
            FixtureId = fixtureId;
            Events = events;
        }
    }
}
