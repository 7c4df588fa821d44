/*
 * Feed message tagged "events" that carries a batch of live-stats Event objects.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Feed.DataContracts
{
    using QuadeTra.LiveStats.DataContracts.Events;
    using QuadeTra.LiveStats.InVenueFeed.DataContracts;
    using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
    using System.Runtime.Serialization;

    [DataContract]
    [MessageType("events")]
    public class EventsMessage : MessageBase
    {
        /// <summary>
        /// Serialized under the lower-case key "events".
        /// </summary>
        [DataMember(Name = "events")] 
        public Event[] Events { get; set; }
    }
}
