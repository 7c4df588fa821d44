/*
 * Maps the uppercase live match state strings onto members for data-contract serialization, from
 * READY through pre-game stages and play to end states such as COMPLETE; Unspecified, member zero,
 * is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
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

        /// <summary>
        /// INPROGRESS has no underscore here, while ScheduleMessageMatchStatus uses IN_PROGRESS and
        /// ActionSubType uses lowercase inprogress; none of these strings reads into the other
        /// types.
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
