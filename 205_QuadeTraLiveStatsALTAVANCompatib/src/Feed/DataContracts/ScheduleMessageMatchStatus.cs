using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the possible statuses that a match can be in.
    /// </summary>
    [DataContract]
    public enum ScheduleMessageMatchStatus
    {
        /// <summary>
        /// Unspecified is the default when a scheduled match carries no status.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// The wire strings use underscores (IN_PROGRESS), which differs from MatchStatus
        /// (INPROGRESS). The two enums cannot be converted to each other by name.
        /// </summary>
        [EnumMember(Value = "SCHEDULED")]
        Scheduled,

        /// <summary>
        /// Must be spelled with an underscore to match the schedule message format.
        /// </summary>
        [EnumMember(Value = "IN_PROGRESS")]
        InProgress,

        /// <summary>
        /// This is before being complete because matches may need to be scored after it has finished before an official result is determined.
        /// </summary>
        [EnumMember(Value = "FINISHED")]
        Finished,

        /// <summary>
        /// All scores have been agreed upon.
        /// </summary>
        [EnumMember(Value = "COMPLETE")]
        Complete,

        /// <summary>
        /// When a match will be played later (at a later time).
        /// </summary>
        [EnumMember(Value = "POSTPONED")]
        Postponed,

        /// <summary>
        /// When the game is being cancelled and may mean being rescheduled.
        /// </summary>
        [EnumMember(Value = "CANCELLED")]
        Cancelled,

        /// <summary>
        /// When a team has no match scheduled for the round and awarded a bye (e.g. free match when can't play).
        /// </summary>
        [EnumMember(Value = "BYE")]
        Bye,
    }
}
