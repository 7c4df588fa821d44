/*
 * Match lifecycle states written as uppercase wire Values. Multi-word states are joined without
 * separators, such as "INPROGRESS" and "PERIODBREAK". Unspecified, member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum MatchStatus
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "READY")]
        Ready,
        [EnumMember(Value = "WARMUP")]
        Warmup,
        [EnumMember(Value = "PREMATCH")]
        Prematch,
        [EnumMember(Value = "ANTHEM")]
        Anthem,
        [EnumMember(Value = "ONCOURT")]
        OnCourt,
        [EnumMember(Value = "COUNTDOWN")]
        Countdown,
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
        /// <summary>
        /// This is the last member. Appending here keeps the underlying numbers of all earlier
        /// states unchanged.
        /// </summary>
        [EnumMember(Value = "DELAYED")]
        Delayed,
    }
}
