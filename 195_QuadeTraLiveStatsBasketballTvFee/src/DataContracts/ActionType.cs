/*
 * Top-level action codes, each mapped to its wire text through EnumMember. Unlike most enums in
 * this folder, there is no Unspecified member. So the member declared first, Game, has value 0 and
 * is what an unassigned ActionType holds.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// As member 0, Game doubles as the default value, so an action whose type was never set is
        /// indistinguishable from a real Game action by value alone.
        /// </summary>
        [EnumMember(Value = "game")]
        Game,
        [EnumMember(Value = "period")]
        Period,
        /// <summary>
        /// Digit-first Values map to spelled-out names. For example, "3pt" maps to ThreePoints.
        /// </summary>
        [EnumMember(Value = "2pt")]
        TwoPoints,
        [EnumMember(Value = "3pt")]
        ThreePoints,
        [EnumMember(Value = "freethrow")]
        FreeThrow,
        [EnumMember(Value = "jumpball")]
        JumpBall,
        [EnumMember(Value = "assist")]
        Assist,
        [EnumMember(Value = "block")]
        Block,
        [EnumMember(Value = "rebound")]
        Rebound,
        [EnumMember(Value = "foul")]
        Foul,
        [EnumMember(Value = "foulon")]
        FoulOn,
        [EnumMember(Value = "timeout")]
        Timeout,
        [EnumMember(Value = "steal")]
        Steal,
        [EnumMember(Value = "turnover")]
        Turnover,
        [EnumMember(Value = "substitution")]
        Substitution,
        [EnumMember(Value = "status")]
        Status,
        [EnumMember(Value = "periodstatus")]
        PeriodStatus,
        [EnumMember(Value = "shotclock")]
        ShotClock,
        [EnumMember(Value = "possessionchange")]
        PossessionChange,
        [EnumMember(Value = "possessionarrowchange")]
        PossessionArrowChange,
        [EnumMember(Value = "capturestatus")]
        CaptureStatus,
        [EnumMember(Value = "clock")]
        Clock
    }
}
