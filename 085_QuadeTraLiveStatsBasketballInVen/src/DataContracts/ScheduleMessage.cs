/*
 * Holds the "schedule" message's list of matches, which starts as an empty array.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(ScheduleMessageMatch))]
    [MessageType("schedule")]
    public class ScheduleMessage : MessageBase
    {
        public ScheduleMessage()
        {
            ScheduledMatches = Array.Empty<ScheduleMessageMatch>();
        }

        [DataMember(Name = "matches")]
        public ScheduleMessageMatch[] ScheduledMatches { get; set; }

        public ScheduleMessage Clone()
        {
            var clone = (ScheduleMessage)MemberwiseClone();
            // Each match is copied through its own Clone, which also copies its competitors. A
            // null list becomes an empty array, so a clone's ScheduledMatches is never null.
            clone.ScheduledMatches = ScheduledMatches?.Select(c => c.Clone()).ToArray() ?? Array.Empty<ScheduleMessageMatch>();
            return clone;
        }
    }
}
