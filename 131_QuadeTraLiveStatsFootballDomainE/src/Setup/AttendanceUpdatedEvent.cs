/*
 * Records an attendance figure and when it was entered. It derives straight from Event, so it
 * carries no IsValidated flag.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    [DataContract]
    public class AttendanceUpdatedEvent : Event
    {
        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }

        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }
    }
}
