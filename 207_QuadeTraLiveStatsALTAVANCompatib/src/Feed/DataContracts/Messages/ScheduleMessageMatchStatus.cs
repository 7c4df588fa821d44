/*
 * Maps the status of a match in a schedule message to feed texts, such as POSTPONED or BYE, with
 * zero as the unset default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public enum ScheduleMessageMatchStatus
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "SCHEDULED")]
        Scheduled = 1,
        /// <summary>
        /// This text, IN_PROGRESS, uses an underscore, unlike INPROGRESS in the live match status.
        /// </summary>
        [EnumMember(Value = "IN_PROGRESS")]
        InProgress = 2,
        [EnumMember(Value = "FINISHED")]
        Finished = 3,
        [EnumMember(Value = "COMPLETE")]
        Complete = 4,
        [EnumMember(Value = "POSTPONED")]
        Postponed = 5,
        [EnumMember(Value = "CANCELLED")]
        Cancelled = 6,
        [EnumMember(Value = "BYE")]
        Bye = 7,
    }
}
