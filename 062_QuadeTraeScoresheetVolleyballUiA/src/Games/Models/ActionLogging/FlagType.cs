/*
 * Kinds of flag raised on a logged action. EnumMember carries no Value here, so each member
 * serializes under its C# name, unlike the camel-case strings of the sibling enums.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum FlagType
{
    /// <summary>
    /// Renaming any member changes its serialized form, since the name itself is the wire value.
    /// </summary>
    [EnumMember]
    User,
    
    [EnumMember]
    PlayerNotOnCourt,
    
    [EnumMember]
    PlayerAlreadyOnCourt,
    
    [EnumMember]
    SubstitutionCountExceeded,
    
    [EnumMember]
    TimeoutCountExceeded,
    
    [EnumMember]
    TimeoutWithoutTeamId,
    
    [EnumMember]
    SanctionAlreadyGiven,
    
    [EnumMember]
    SanctionPenaltyLimitExceeded,
    
    [EnumMember]
    SanctionDelayWarningIsMissing,
    
    [EnumMember]
    HigherSanctionWasGiven,
    
    [EnumMember]
    SanctionedPlayerOnCourt,
    
    [EnumMember]
    PenaltySanctionWasGivenForTeam,
    
    [EnumMember]
    ProtestWithoutRally,
    
    [EnumMember]
    InjuredPlayerOnCourt,

    [EnumMember]
    ChallengeCountExceeded,

    [EnumMember]
    ToiletOrIllnessInterruptionLimitExceeded,
}
