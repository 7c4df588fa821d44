/*
 * Reply to a RebootstrapRequest that holds the fixture's events, which become the Bootstrapping
 * snapshot. Only RequestId is marked for routing, and EventStreamSubscriber matches it against its
 * own request so it takes only its own reply.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Aggregation
{
    [DataContract]
    public sealed class RebootstrapResponse : IEventEnvelope
    {
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(Name = "requestId")]
        [Messaging.ServiceBus.DataContracts.RouteOn]
        public Guid RequestId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "events", IsRequired = true)]
        public Event[] Events { get; set; }

        [DataMember(Name = "sourceType", IsRequired = true)]
        public RebootstrapResponseSourceTypeDto SourceType { get; set; }
    }
}
