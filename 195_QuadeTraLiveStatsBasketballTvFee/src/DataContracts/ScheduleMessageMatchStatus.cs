/*
 * Schedule-level match states with uppercase wire Values. Unspecified, member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum ScheduleMessageMatchStatus
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "SCHEDULED")]
        Scheduled,
        /// <summary>
        /// This Value separates words with an underscore, unlike MatchStatus, which writes
        /// "INPROGRESS". The two enums' texts are therefore not interchangeable.
        /// </summary>
        [EnumMember(Value = "IN_PROGRESS")]
        InProgress,
        [EnumMember(Value = "FINISHED")]
        Finished,
        [EnumMember(Value = "COMPLETE")]
        Complete,
        [EnumMember(Value = "POSTPONED")]
        Postponed,
        [EnumMember(Value = "CANCELLED")]
        Cancelled,
        [EnumMember(Value = "BYE")]
        Bye
    }
}
