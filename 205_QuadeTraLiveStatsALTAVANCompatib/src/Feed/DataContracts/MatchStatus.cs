using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents possible match statuses indicating the current situation of the match.
    /// </summary>
    [DataContract]
    public enum MatchStatus
    {
        /// <summary>
        /// Mostly used when MoreInfoFeed flag is set. It means that this is the de facto status for
        /// matches that are not completed yet (SummaryFeed uses it for all matches).
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Warm up activities are taking place.
        /// </summary>
        [EnumMember(Value = "READY")]
        Ready,

        /// <summary>
        /// Anything after warm up that leads to anthem including coming on court.
        /// </summary>
        [EnumMember(Value = "WARMUP")]
        Warmup,

        /// <summary>
        /// The match has not started and the clock has not been started.
        /// </summary>
        [EnumMember(Value = "PREMATCH")]
        Prematch,

        /// <summary>
        /// National anthems are played.
        /// </summary>
        [EnumMember(Value = "ANTHEM")]
        Anthem,

        /// <summary>
        /// The teams are on the court, the referee has made a final check and the clock is about to be initiated.
        /// </summary>
        [EnumMember(Value = "ONCOURT")]
        OnCourt,

        /// <summary>
        /// That period is about to start, i.e. pre snap in NFL.
        /// </summary>
        [EnumMember(Value = "COUNTDOWN")]
        Countdown,

        /// <summary>
        /// All rules still apply, the clock is running.
        /// </summary>
        [EnumMember(Value = "INPROGRESS")]
        InProgress,

        /// <summary>
        /// Current period has ended and next period is expected, i.e. snap and everything in between in NFL.
        /// </summary>
        [EnumMember(Value = "PERIODBREAK")]
        PeriodBreak,

        /// <summary>
        /// Game is not in progress but will resume without any re-scheduling, i.e. weather issue.
        /// </summary>
        [EnumMember(Value = "INTERRUPTED")]
        Interrupted,

        /// <summary>
        /// The match has been cancelled and has now finished.
        /// </summary>
        [EnumMember(Value = "CANCELLED")]
        Cancelled,

        /// <summary>
        /// All matches statuses have ended and the match has finished.
        /// </summary>
        [EnumMember(Value = "FINISHED")]
        Finished,

        /// <summary>
        /// A protest has been lodged.
        /// </summary>
        [EnumMember(Value = "PROTESTED")]
        Protested,

        /// <summary>
        /// The match officially finished and next match can now begin.
        /// </summary>
        [EnumMember(Value = "COMPLETE")]
        Complete,

        /// <summary>
        /// The match has been rescheduled to another time or date.
        /// </summary>
        [EnumMember(Value = "RESCHEDULED")]
        Rescheduled,

        /// <summary>
        /// Game is not in progress but will resume without any re-scheduling, i.e. weather issue.
        /// </summary>
        [EnumMember(Value = "DELAYED")]
        Delayed,
    }
}
