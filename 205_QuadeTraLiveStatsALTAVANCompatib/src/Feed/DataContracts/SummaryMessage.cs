/*
 * Defines the "summary" message with a match's actual start and end times as unparsed strings, the
 * scheduled and actual durations, temperature and attendance as integers.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("summary")]
    public class SummaryMessage : MessageBase
    {
        [DataMember(Name = "timeActual")]
        public string TimeActual { get; set; }

        [DataMember(Name = "timeEndActual")]
        public string TimeEndActual { get; set; }

        /// <summary>
        /// Duration and DurationActual are separate fields, so the planned and actual lengths can
        /// differ.
        /// </summary>
        [DataMember(Name = "duration")]
        public int Duration { get; set; }

        [DataMember(Name = "durationActual")]
        public int DurationActual { get; set; }

        [DataMember(Name = "temperature")]
        public int Temperature { get; set; }

        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }
    }
}
