using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Message for requesting Aggregator be re-bootstrapped for FixtureId
    /// </summary>
    [DataContract]
    public class RebootstrapRequestDto : IDto, IObjectWithFixtureId
    {
        /// <summary>
        /// Fixture ID
        /// </summary>
        [DataMember(Name = "fixtureId")]
        [RouteOn]
        public string FixtureId { get; set; }
        /// <summary>
        /// Request ID
        /// </summary>
        [DataMember(Name = "requestId")]
        [RouteOn]
        public Guid RequestId { get; set; }
        /// <summary>
        /// Correlation ID
        /// </summary>
        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }
    }
}
