/*
 * Carries match summary figures under the "summary" message type: a message id, actual start and
 * end times as text, two durations, temperature and attendance.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;
    using InVenueFeed.DataContracts;
    using InVenueFeed.Serialization.Attributes;

    [DataContract]
    [MessageType("summary")]
    public class SummaryMessage : MessageBase
    {
        [DataMember(Name = "messageId")]
        public int MessageId { get; set; }

        /// <summary>
        /// Both time fields are kept as strings exactly as sent, with no parsing here.
        /// </summary>
        [DataMember(Name = "timeActual")]
        public string TimeActual { get; set; }

        [DataMember(Name = "timeEndActual")]
        public string TimeEndActual { get; set; }

        /// <summary>
        /// Int fields left unset read as 0.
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
