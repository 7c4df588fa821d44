using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// Action types.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// Game.
        /// </summary>
        [EnumMember(Value = "game")]
        Game,

        /// <summary>
        /// Period.
        /// </summary>
        [EnumMember(Value = "period")]
        Period,

        /// <summary>
        /// 2 point shot.
        /// </summary>
        [EnumMember(Value = "2pt")]
        TwoPoints,

        /// <summary>
        /// 3 point shot.
        /// </summary>
        [EnumMember(Value = "3pt")]
        ThreePoints,

        /// <summary>
        /// Free throw.
        /// </summary>
        [EnumMember(Value = "freethrow")]
        FreeThrow,

        /// <summary>
        /// Jump ball.
        /// </summary>
        [EnumMember(Value = "jumpball")]
        JumpBall,

        /// <summary>
        /// Assist.
        /// </summary>
        [EnumMember(Value = "assist")]
        Assist,

        /// <summary>
        /// Block.
        /// </summary>
        [EnumMember(Value = "block")]
        Block,

        /// <summary>
        /// Rebound.
        /// </summary>
        [EnumMember(Value = "rebound")]
        Rebound,

        /// <summary>
        /// Foul.
        /// </summary>
        [EnumMember(Value = "foul")]
        Foul,

        /// <summary>
        /// Foul against.
        /// </summary>
        [EnumMember(Value = "foulon")]
        FoulOn,

        /// <summary>
        /// Timeout.
        /// </summary>
        [EnumMember(Value = "timeout")]
        TimeOut,

        /// <summary>
        /// Steal.
        /// </summary>
        [EnumMember(Value = "steal")]
        Steal,

        /// <summary>
        /// Turnover.
        /// </summary>
        [EnumMember(Value = "turnover")]
        Turnover,

        /// <summary>
        /// Substitution.
        /// </summary>
        [EnumMember(Value = "substitution")]
        Substitution,

        /// <summary>
        /// Head coach challenge.
        /// </summary>
        [EnumMember(Value = "headcoachchallenge")]
        HeadCoachChallenge,

        /// <summary>
        /// Status.
        /// </summary>
        [EnumMember(Value = "status")]
        Status,

        /// <summary>
        /// Period status.
        /// </summary>
        [EnumMember(Value = "periodstatus")]
        PeriodStatus,

        /// <summary>
        /// 24 sec clock.
        /// </summary>
        [EnumMember(Value = "shotclock")]
        ShotClock,

        /// <summary>
        /// Possession change.
        /// </summary>
        [EnumMember(Value = "possessionchange")]
        PossessionChange,

        /// <summary>
        /// Possession arrow change.
        /// </summary>
        [EnumMember(Value = "possessionarrowchange")]
        PossessionArrowChange,

        /// <summary>
        /// Capture status.
        /// </summary>
        [EnumMember(Value = "capturestatus")]
        CaptureStatus,

        /// <summary>
        /// Clock.
        /// </summary>
        [EnumMember(Value = "clock")]
        Clock
    }
}
