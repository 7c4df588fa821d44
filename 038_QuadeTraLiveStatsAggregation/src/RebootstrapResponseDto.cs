using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Response to a request for Aggregator be re-bootstrapped for FixtureId
    /// </summary>
    [DataContract]
    public class RebootstrapResponseDto : IDto
    {
        /// <summary>
        /// Fixture ID
        /// </summary>
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }
        /// <summary>
        /// Request ID
        /// </summary>
        [DataMember(Name = "requestId")]
        [RouteOn]
        public System.Guid RequestId { get; set; }
        /// <summary>
        /// Correlation ID
        /// </summary>
        [DataMember(Name = "correlationId")]
        public System.Guid CorrelationId { get; set; }
        /// <summary>
        /// All known events for FixtureId
        /// </summary>
        [DataMember(IsRequired = true, Name = "events")]
        public EventDto[] Events { get; set; }
        /// <summary>
        /// Where the events are coming from
        /// </summary>
        [DataMember(IsRequired = true, Name = "sourceType")]
        public RebootstrapResponseSourceTypeDto SourceType { get; set; }
    }
}
