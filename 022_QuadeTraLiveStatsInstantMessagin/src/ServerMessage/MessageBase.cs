using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// Base of every server message. MessageType is abstract, so each concrete record fixes its own
    /// type code; only CorrelationId is required at construction.
    /// </summary>
    [DataContract]
    public abstract record MessageBase
    {
        /// <summary>
        /// The specific type of the response [read-only, inferred from the instance]
        /// </summary>
        [DataMember(Name = "messageType")]
        public abstract MessageType MessageType { get; }

        /// <summary>
        /// Used to correlate responses to requests.
        /// </summary>
        [DataMember(Name = "correlationId")]
        public required Guid CorrelationId { get; init; }
    }
}
