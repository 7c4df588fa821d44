/*
 * Maps the uppercase schedule-level match state strings onto members for data-contract
 * serialization; Unspecified, member zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum ScheduleMessageMatchStatus 
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "SCHEDULED")]
        Scheduled,

        /// <summary>
        /// The wire text keeps its underscore, IN_PROGRESS, and differs from MatchStatus's
        /// INPROGRESS.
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
