/*
 * A serializable batch of events for one fixture, exposed through the generic envelope interface.
 */
namespace QuadeTra.LiveStats.DataContracts.Events
{
    using System.Runtime.Serialization;
    using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

    [DataContract]
    public class EventEnvelopeDto : IEventEnvelope<EventDto>
    {
        /// <summary>
        /// Required on deserialization, so a payload without this key makes the data contract
        /// serializer fail.
        /// </summary>
        [DataMember(Name = "fixtureId", IsRequired = true)]
        [RouteOn]
        public string FixtureId { get; set; }

        [DataMember(Name = "events", IsRequired = true)]
        public EventDto[] Events { get; set; }
    }
}
