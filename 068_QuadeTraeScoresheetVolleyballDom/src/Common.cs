/*
 * Shared enums for how a set or match ends, the game's lifecycle state, team identity and compass
 * direction. Each member carries an EnumMember camelCase string used as its serialized form, and
 * an explicit number, so adding a member cannot shift the values already stored.
 */
using System.Runtime.Serialization;
namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

[DataContract]
public enum ReasonOfEnding
{
    [EnumMember(Value = "regularEnd")]
    RegularEnd = 0,
    [EnumMember(Value = "forfeit")]
    Forfeit = 1,
    [EnumMember(Value = "incompleteTeam")]
    IncompleteTeam = 2,
    [EnumMember(Value = "interrupted")]
    Interrupted = 3
}

[DataContract]
public enum EndOf
{
    [EnumMember(Value = "gameset")]
    Gameset = 0,
    [EnumMember(Value = "match")]
    Match = 1
}

[DataContract]
public enum GameState
{
    [EnumMember(Value = "notStarted")]
    NotStarted = 0,
    [EnumMember(Value = "setupCompleted")]
    SetupCompleted = 1,
    [EnumMember(Value = "inProgress")]
    InProgress = 2,
    [EnumMember(Value = "finished")]
    Finished = 3,
    [EnumMember(Value = "finalized")]
    Finalized = 4
}

/// <summary>
/// TeamOne is 0 and TeamTwo is 1, which matches ChallengeCaller but not ChallengePointOutcome,
/// where the teams are 1 and 2, so casting one enum to the other by number goes wrong.
/// </summary>
public enum TeamId
{
    [EnumMember(Value = "teamOne")]
    TeamOne = 0,
    [EnumMember(Value = "teamTwo")]
    TeamTwo = 1
}

[DataContract]
public enum CardinalDirection
{
    [EnumMember(Value = "north")]
    North = 0,
    [EnumMember(Value = "east")]
    East = 1,
    [EnumMember(Value = "south")]
    South = 2,
    [EnumMember(Value = "west")]
    West = 3
}
