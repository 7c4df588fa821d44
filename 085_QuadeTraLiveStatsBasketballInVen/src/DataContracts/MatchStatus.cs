/*
 * Match lifecycle states, written and read as uppercase EnumMember text; for example, InProgress
 * is INPROGRESS and WarmUp is WARMUP. Unspecified is first and therefore the default value. No
 * member has an explicit number, so reordering members changes their ints.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum MatchStatus
    {
        /// <summary>
        /// Unspecified match status.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "READY")]
        Ready,

        [EnumMember(Value = "WARMUP")]
        WarmUp,

        [EnumMember(Value = "PREMATCH")]
        PreMatch,

        [EnumMember(Value = "ANTHEM")]
        Anthem,

        [EnumMember(Value = "ONCOURT")]
        OnCourt,

        [EnumMember(Value = "COUNTDOWN")]
        Countdown,

        /// <summary>
        /// ActionSubType holds lowercase forms of several of these states, such as inprogress, as
        /// separate values.
        /// </summary>
        [EnumMember(Value = "INPROGRESS")]
        InProgress,

        [EnumMember(Value = "PERIODBREAK")]
        PeriodBreak,

        [EnumMember(Value = "INTERRUPTED")]
        Interrupted,

        [EnumMember(Value = "CANCELLED")]
        Cancelled,

        [EnumMember(Value = "FINISHED")]
        Finished,

        [EnumMember(Value = "PROTESTED")]
        Protested,

        [EnumMember(Value = "COMPLETE")]
        Complete,

        [EnumMember(Value = "RESCHEDULED")]
        Rescheduled,

        [EnumMember(Value = "DELAYED")]
        Delayed
    }
}
