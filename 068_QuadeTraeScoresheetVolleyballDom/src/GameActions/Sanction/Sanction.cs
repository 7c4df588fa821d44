/*
 * Enums for sanctions: the offence type, the card outcome and whether it targets a team or a
 * player. Each member has an explicit number and a camelCase EnumMember string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

[DataContract]
public enum SanctionType
{
    [EnumMember(Value = "delay")]
    Delay = 0, 
    [EnumMember(Value = "improperRequest")]
    ImproperRequest = 1
}

[DataContract]
public enum SanctionOutcome
{
    [EnumMember(Value = "warning")]
    Warning = 0, 
    [EnumMember(Value = "penalty")]
    Penalty = 1, 
    [EnumMember(Value = "expulsion")]
    Expulsion = 2, 
    [EnumMember(Value = "disqualification")]
    Disqualification = 3
}

/// <summary>
/// Team is 0, so a default value means a team sanction.
/// </summary>
[DataContract]
public enum SanctionFor
{
    [EnumMember(Value = "team")]
    Team = 0, 
    [EnumMember(Value = "player")]
    Player = 1
}
