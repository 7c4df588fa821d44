/*
 * Names the top-level kinds of action, each mapped by EnumMember to the string used in
 * serialization. None is first and so is the default zero value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum ActionType
{
    [EnumMember(Value = "")]
    None,

    [EnumMember(Value = "game")]
    Game,
    [EnumMember(Value = "period")]
    Period,
    [EnumMember(Value = "clock")]
    Clock,
    [EnumMember(Value = "freethrow")]
    FreeThrow,
    [EnumMember(Value = "2pt")]
    TwoPoints,
    [EnumMember(Value = "3pt")]
    ThreePoints,
    [EnumMember(Value = "turnover")]
    Turnover,
    [EnumMember(Value = "steal")]
    Steal,
    [EnumMember(Value = "foul")]
    Foul,
    [EnumMember(Value = "foulon")]
    FoulOn,
    [EnumMember(Value = "assist")]
    Assist,
    [EnumMember(Value = "block")]
    Block,
    [EnumMember(Value = "jumpball")]
    JumpBall,
    [EnumMember(Value = "rebound")]
    Rebound,
    [EnumMember(Value = "substitution")]
    Substitution,
    [EnumMember(Value = "timeout")]
    TimeOut,
    /// <summary>
    /// MessageSequenceLog.RegisterMessage looks for a Status action whose SubType is
    /// ActionSubtype.Complete and stores its message id as MatchCompleteMessageId.
    /// </summary>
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
    /// <summary>
    /// ClockModeChange is the only member here with a camel-case string, "clockModeChange", and
    /// that casing is the serialized form.
    /// </summary>
    [EnumMember(Value = "clockModeChange")]
    ClockModeChange,
    [EnumMember(Value = "headcoachchallenge")]
    HeadCoachChallenge,
}
