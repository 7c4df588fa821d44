/*
 * Wraps a schedule's matches as ScheduleMessageMatch records under the "schedule" message type.
 * They are serialized as the "matches" array.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("schedule")]
    public class ScheduleMessage : MessageBase
    {
        [DataMember(Name = "matches")]
        public ScheduleMessageMatch[] ScheduledMatches { get; set; }
    }
}
