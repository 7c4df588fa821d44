/*
 * Data contract for the "events" message type, holding one array of events under the "events" key.
 * The constructor sets an empty array, so a newly built message never holds null Events.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    [DataContract]
    [MessageType("events")]
    public class EventsMessage : MessageBase
    {
        // Property will be overwritten when deserializing
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        [DataMember(Name = "events")]
        public LiveStats.DataContracts.Events.Event[] Events { get; set; }

        public EventsMessage()
        {
            Events = Array.Empty<LiveStats.DataContracts.Events.Event>();
        }
    }
}
