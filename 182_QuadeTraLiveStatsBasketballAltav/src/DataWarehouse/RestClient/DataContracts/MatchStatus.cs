/*
 * Enumerates a match's lifecycle state, with each value mapped to an upper-case wire string
 * through EnumMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum MatchStatus
    {
        [EnumMember(Value = "SCHEDULED")]
        Scheduled,

        [EnumMember(Value = "IN_PROGRESS")]
        InProgress,

        [EnumMember(Value = "FINISHED")]
        Finished,

        /// <summary>
        /// COMPLETE is a separate value from FINISHED, so the two strings deserialize to different
        /// members.
        /// </summary>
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
