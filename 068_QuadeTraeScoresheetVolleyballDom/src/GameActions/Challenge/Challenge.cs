/*
 * Enums for video challenges: who calls one, its outcome, how play continues after it, and the
 * reason given. Each member has an explicit number and a camelCase EnumMember string.
 * ChallengeCaller adds Referee after the two teams.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

[DataContract]
public enum ChallengeCaller
{
    [EnumMember(Value = "teamOne")]
    TeamOne = 0,
    [EnumMember(Value = "teamTwo")]
    TeamTwo = 1,
    [EnumMember(Value = "referee")]
    Referee = 2
}

[DataContract]
public enum ChallengeOutcome
{
    [EnumMember(Value = "successful")]
    Successful = 0,
    [EnumMember(Value = "unsuccessful")]
    Unsuccessful = 1,
    [EnumMember(Value = "pictureUnavailable")]
    PictureUnavailable = 2
}

/// <summary>
/// TeamOne is 1 and TeamTwo is 2 here, unlike TeamId and ChallengeCaller, where the teams are 0 and
/// 1.
/// </summary>
[DataContract]
public enum ChallengePointOutcome
{
    [EnumMember(Value = "resume")]
    Resume = 0,
    [EnumMember(Value = "teamOne")]
    TeamOne = 1,
    [EnumMember(Value = "teamTwo")]
    TeamTwo = 2,
    [EnumMember(Value = "reverseDecision")]
    ReverseDecision = 3,
    [EnumMember(Value = "replayPoint")]
    ReplayPoint = 4
}

[DataContract]
public enum ChallengeReason
{
    /// <summary>
    /// Undefined takes 0, so an unset reason falls back to it as the enum's default value.
    /// </summary>
    [EnumMember(Value = "undefined")]
    Undefined = 0,
    [EnumMember(Value = "blockTouch")]
    BlockTouch = 1,
    [EnumMember(Value = "netTouch")]
    NetTouch = 2,
    [EnumMember(Value = "serviceLineFault")]
    ServiceLineFault = 3,
    [EnumMember(Value = "centerLineFault")]
    CenterLineFault = 4,
    [EnumMember(Value = "attackLineFault")]
    AttackLineFault = 5,
    [EnumMember(Value = "aerialInvasion")]
    AerialInvasion = 6,
    [EnumMember(Value = "antenna")]
    Antenna = 7,
    [EnumMember(Value = "ballInOut")]
    BallInOut = 8,
    [EnumMember(Value = "fourHit")]
    FourHit = 9,
    [EnumMember(Value = "floorTouch")]
    FloorTouch = 10
}
