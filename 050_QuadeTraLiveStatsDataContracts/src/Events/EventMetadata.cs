/*
 * Holds the command id, correlation id, user and source tied to an event. EventDto's legacy
 * setters fill the first three when older payloads supply them.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.Events
{
    public class EventMetadata
    {
        [DataMember(Name = "commandId")]
        public Guid CommandId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "userId")]
        public string UserId { get; set; }

        [DataMember(Name = "source")]
        public string Source { get; set; }
    }
}
