/*
 * Bus request for a fixture's full event history; EventStreamSubscriber publishes it with a fresh
 * RequestId and waits for a RebootstrapResponse carrying the same RequestId.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Aggregation
{
    [DataContract]
    public sealed class RebootstrapRequest : IDto, IObjectWithFixtureId
    {
        [DataMember(Name = "fixtureId")]
        [RouteOn]
        public string FixtureId { get; set; }

        [DataMember(Name = "requestId")]
        [RouteOn]
        public Guid RequestId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }
    }
}
