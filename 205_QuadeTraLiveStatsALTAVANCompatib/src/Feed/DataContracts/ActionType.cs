using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the type of action that this message represents.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// Signals events a game or match.
        /// </summary>
        [EnumMember(Value = "game")]
        Game,

        /// <summary>
        /// Signals events occurring within a period.
        /// </summary>
        [EnumMember(Value = "period")]
        Period,

        /// <summary>
        /// Two point shot.
        /// </summary>
        [EnumMember(Value = "2pt")]
        TwoPoints,

        /// <summary>
        /// Three point shot.
        /// </summary>
        [EnumMember(Value = "3pt")]
        ThreePoints,

        /// <summary>
        /// One-point free-throw shot.
        /// </summary>
        [EnumMember(Value = "freethrow")]
        FreeThrow,

        /// <summary>
        /// ActionType has no empty member, so its default value is Game. An action whose type was
        /// never set is therefore indistinguishable from a genuine game action.
        /// </summary>
        [EnumMember(Value = "jumpball")]
        JumpBall,

        /// <summary>
        /// Signals the player assisted at the last basket, in case of allocated assist. 
        /// </summary>
        [EnumMember(Value = "assist")]
        Assist,

        /// <summary>
        /// A block and a steal are separate action types here, while ActionQualifier also has
        /// Blocked and Block values, so a block can appear both as its own action and as a
        /// qualifier on another action.
        /// </summary>
        [EnumMember(Value = "block")]
        Block,

        /// <summary>
        /// Offensive and defensive rebounds are told apart by subtype and qualifier, not by a
        /// separate action type.
        /// </summary>
        [EnumMember(Value = "rebound")]
        Rebound,

        /// <summary>
        /// Signals a foul committed by a player.
        /// </summary>
        [EnumMember(Value = "foul")]
        Foul,

        /// <summary>
        /// Signals the player who fouled against a player or team.
        /// </summary>
        [EnumMember(Value = "foulon")]
        FoulOn,

        /// <summary>
        /// Signals an official time-out.
        /// </summary>
        [EnumMember(Value = "timeout")]
        TimeOut,

        /// <summary>
        /// Any wire value not listed in this enum makes DataContractSerializer reject the whole
        /// message, so the feed and this enum must stay in step.
        /// </summary>
        [EnumMember(Value = "steal")]
        Steal,

        /// <summary>
        /// Signals the loss of ball in possession of a player or team.
        /// </summary>
        [EnumMember(Value = "turnover")]
        Turnover,

        /// <summary>
        /// Signals the entirety of the official substitution – a player out, a player in.
        /// </summary>
        [EnumMember(Value = "substitution")]
        Substitution,

        /// <summary>
        /// Signals message informing of the match or game status.
        /// </summary>
        [EnumMember(Value = "status")]
        Status,

        /// <summary>
        /// Signals the status of a specific time period.
        /// </summary>
        [EnumMember(Value = "periodstatus")]
        PeriodStatus,

        /// <summary>
        /// Signals the value of the shot clock.
        /// </summary>
        [EnumMember(Value = "shotclock")]
        ShotClock,

        /// <summary>
        /// Signals a possession change.
        /// </summary>
        [EnumMember(Value = "possessionchange")]
        PossessionChange,

        /// <summary>
        /// Signals a possession arrow change.
        /// </summary>
        [EnumMember(Value = "possessionarrowchange")]
        PossessionArrowChange,

        /// <summary>
        /// Signals capturestatus messages. This can be use to verify capture is running and time between captures.
        /// Functionally useful for the aggregation of statistics on all levels.
        /// </summary>
        [EnumMember(Value = "capturestatus")]
        CaptureStatus,

        /// <summary>
        /// Signals the value of the match clock
        /// </summary>
        [EnumMember(Value = "clock")]
        Clock,
    }
}
