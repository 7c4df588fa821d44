/*
 * Defines the enums used as event vocabulary for American football live stats: play actions,
 * compass and lateral directions, and coin toss choices and toss kinds. Every member carries a
 * camelCase EnumMember value, which DataContract serialization writes and reads instead of the C#
 * member name, under one shared contract namespace.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

/// <summary>
/// The wire strings are the contract: renaming a member is harmless, but changing a Value string
/// breaks existing payloads; the integer values follow declaration order, so inserting or
/// reordering members shifts them.
/// </summary>
[DataContract(Namespace = "AmericanFootball.Events")]
public enum ActionType
{
        [EnumMember(Value = "kickoff")] Kickoff,
        [EnumMember(Value = "pass")] Pass,
        [EnumMember(Value = "rush")] Rush,
        [EnumMember(Value = "tackle")] Tackle,
        [EnumMember(Value = "return")] Return,
        [EnumMember(Value = "touchdown")] Touchdown,
        [EnumMember(Value = "coinToss")] CoinToss,
        [EnumMember(Value = "muff")] Muff,
        [EnumMember(Value = "outOfBounds")] OutOfBounds,
        /// <summary>
        /// The wire value is plural "penalties", unlike the singular member name, so match on the
        /// string exactly.
        /// </summary>
        [EnumMember(Value = "penalties")] Penalties,
        [EnumMember(Value = "fairCatch")] FairCatch,
        [EnumMember(Value = "fumble")] Fumble,
        [EnumMember(Value = "lateral")] Lateral,
        [EnumMember(Value = "safety")] Safety,
        [EnumMember(Value = "recover")] Recover,
        [EnumMember(Value = "snap")] Snap,
        [EnumMember(Value = "touchback")] Touchback,
        [EnumMember(Value = "fieldGoal")] FieldGoal,
        [EnumMember(Value = "punt")] Punt,
        [EnumMember(Value = "kneelDown")] KneelDown,
        [EnumMember(Value = "endOfPlay")] EndOfPlay,
        [EnumMember(Value = "timeout")] Timeout,
        [EnumMember(Value = "injury")] Injury,
        [EnumMember(Value = "downedPunt")] DownedPunt,
        [EnumMember(Value = "review")] Review
}

[DataContract(Namespace = "AmericanFootball.Events")]
public enum CardinalDirection
{
        [EnumMember(Value = "north")] North,
        [EnumMember(Value = "northEast")] NorthEast,
        [EnumMember(Value = "east")] East,
        [EnumMember(Value = "southEast")] SouthEast,
        [EnumMember(Value = "south")] South,
        [EnumMember(Value = "southWest")] SouthWest,
        [EnumMember(Value = "west")] West,
        [EnumMember(Value = "northWest")] NorthWest
}

/// <summary>
/// The "kickoff" string also appears in ActionType, but the two enums are separate types and are
/// not interchangeable.
/// </summary>
[DataContract(Namespace = "AmericanFootball.Events")]
public enum CoinTossOption
{
        [EnumMember(Value = "kickoff")] Kickoff,
        [EnumMember(Value = "receive")] Receive,
        [EnumMember(Value = "endZone")] EndZone,
        [EnumMember(Value = "offense")] Offense,
        [EnumMember(Value = "defense")] Defense
}

[DataContract(Namespace = "AmericanFootball.Events")]
public enum CoinTossType
{
        [EnumMember(Value = "initial")] Initial,
        [EnumMember(Value = "halfTime")] HalfTime,
        [EnumMember(Value = "overtime")] Overtime,
        [EnumMember(Value = "overtimeChoice")] OvertimeChoice
}

[DataContract(Namespace = "AmericanFootball.Events")]
public enum Direction
{
        [EnumMember(Value = "left")] Left,
        [EnumMember(Value = "middle")] Middle,
        [EnumMember(Value = "right")] Right
}
