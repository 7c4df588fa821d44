/*
 * Announces a heartbeat from the source identified by a HeartbeatKeyDto. It includes a correlation
 * id, a validity span, a UTC expiry time, a recovery flag and optional key/value metadata.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.DataContracts.Heartbeat
{
    [DataContract]
    public class HeartbeatRaisedDto
    {
        /// <summary>
        /// RouteOn here sets UseInnerProperties, and every HeartbeatKeyDto property carries its own
        /// RouteOn.
        /// </summary>
        [DataMember]
        [RouteOn(UseInnerProperties = true)]
        public HeartbeatKeyDto Source { get; set; }

        [DataMember]
        public Guid CorrelationId { get; set; }

        [DataMember]
        public TimeSpan ValidFor { get; set; }

        [DataMember]
        public DateTime UtcExpiresAt { get; set; }

        [DataMember]
        public bool IsImmediateRecoveryEnabled { get; set; }

        [DataMember]
        public HeartbeatMetadataDto[] Metadata { get; set; }

        /// <summary>
        /// Values are stored as given: ValidFor and UtcExpiresAt aren't checked against each other,
        /// and the metadata array isn't copied.
        /// </summary>
        public HeartbeatRaisedDto(HeartbeatKeyDto source, Guid correlationId, TimeSpan validFor, DateTime utcExpiresAt, bool isImmediateRecoveryEnabled, HeartbeatMetadataDto[] metadata)
        {
            Source = source;
            CorrelationId = correlationId;
            ValidFor = validFor;
            UtcExpiresAt = utcExpiresAt;
            IsImmediateRecoveryEnabled = isImmediateRecoveryEnabled;
            Metadata = metadata;
        }
    }
}
