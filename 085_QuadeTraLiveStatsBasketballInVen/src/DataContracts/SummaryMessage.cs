/*
 * Data contract for the "summary" message: actual start and end times, scheduled and actual
 * duration, temperature and attendance. The two times are nullable and are left out of the output
 * when unset. The integers are always written, including zero. Every member is a value type, so
 * the shallow Clone yields an independent copy.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [MessageType("summary")]
    public class SummaryMessage : MessageBase
    {
        [DataMember(Name = "timeActual", EmitDefaultValue = false)]
        public DateTime? TimeActual { get; set; }

        [DataMember(Name = "timeEndActual", EmitDefaultValue = false)]
        public DateTime? TimeEndActual { get; set; }

        [DataMember(Name = "duration")]
        public int Duration { get; set; }

        [DataMember(Name = "durationActual")]
        public int DurationActual { get; set; }

        [DataMember(Name = "temperature")]
        public int Temperature { get; set; }

        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }

        public SummaryMessage Clone()
        {
            return (SummaryMessage) MemberwiseClone();
        }
    }
}
