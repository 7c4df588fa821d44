/*
 * Conditions that can be flagged on a game action, serialized as strings. Apart from User, which
 * is 0 and the default, the names describe checks such as a player not on court, a missing rebound
 * or assist, or a clock ahead of the previous action.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

/// <summary>
/// The enum has no Flags attribute and its numbers run 0 to 19, so members cannot be combined as
/// bits; each value stands for a single flag. New flags go after PlayerDoubleParticipation so
/// existing numbers stay put.
/// </summary>
[DataContract]
public enum GameActionFlagDto
{
    [EnumMember(Value = "user")] User,
    [EnumMember(Value = "playerNotOnCourt")] PlayerNotOnCourt,
    [EnumMember(Value = "missingRebound")] MissingRebound,
    [EnumMember(Value = "invalidFreeThrowTeam")] InvalidFreeThrowTeam,
    [EnumMember(Value = "freeThrowNotLinkedToFoul")] FreeThrowNotLinkedToFoul,
    [EnumMember(Value = "playerAlreadyOnCourt")] PlayerAlreadyOnCourt,
    [EnumMember(Value = "registeredAheadGameClock")] RegisteredAheadGameClock,
    [EnumMember(Value = "invalidBallPossessionForGivenAction")] InvalidBallPossessionForGivenAction,
    [EnumMember(Value = "ejectedPlayer")] EjectedPlayer,
    [EnumMember(Value = "aheadOfPreviousGameAction")] AheadOfPreviousGameAction,
    [EnumMember(Value = "invalidSubstitution")] InvalidSubstitution,
    [EnumMember(Value = "missingSubstitutionSameTeam")] MissingSubstitutionSameTeam,
    [EnumMember(Value = "missingSubstitutionOpponentTeam")] MissingSubstitutionOpponentTeam,
    [EnumMember(Value = "gameClockZero")] GameClockZero,
    [EnumMember(Value = "invalidGameTimeForThrowInFoulType")] InvalidGameTimeForThrowInFoulType,
    [EnumMember(Value = "invalidHeadCoachChallengeCount")] InvalidHeadCoachChallengeCount,
    [EnumMember(Value = "sequentialSubstitutionRemoval")] SequentialSubstitutionRemoval,
    [EnumMember(Value = "missingAssist")] MissingAssist,
    [EnumMember(Value = "playerNotParticipating")] PlayerNotParticipating,
    [EnumMember(Value = "playerDoubleParticipation")] PlayerDoubleParticipation
}
