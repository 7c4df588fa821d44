/*
 * Domain-side event metadata built on the contracts' metadata type; the obsolete constructor sets
 * only CommandId, CorrelationId and UserId.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Domain.Events
{
    public class EventMetadata : DataContracts.Events.EventMetadata
    {
        public EventMetadata()
        {
        }

        [Obsolete("Use default ctor with object initializer list for better readability.")]
        public EventMetadata(Guid commandId, Guid correlationId, string userId)
        {
            CommandId = commandId;
            CorrelationId = correlationId;
            UserId = userId;
        }
    }
}
