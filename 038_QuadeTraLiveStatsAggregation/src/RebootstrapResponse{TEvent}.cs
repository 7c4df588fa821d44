/*
 * Reply message to a RebootstrapRequest that carries a fixture's full event list. RequestId is
 * marked RouteOn, which matches the RequestId routing that EventStreamSubscriber.GetAllEvents sets
 * on its reply queue, so each reply reaches only its requester. Events and SourceType are required
 * members when deserialised.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Aggregation
{
    [DataContract]
    public class RebootstrapResponse<TEvent> : IEventEnvelope<TEvent>, IObjectWithFixtureId
        where TEvent : IEvent
    {

        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        [RouteOn]
        [DataMember(Name = "requestId")]
        public Guid RequestId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(IsRequired = true, Name = "events")]
        public TEvent[] Events { get; set; }

        [DataMember(IsRequired = true, Name = "sourceType")]
        public RebootstrapResponseSourceTypeDto SourceType { get; set; }
    }
}
