/*
 * Enums that choose the discipline, the league and when coin tosses happen for a ruleset. Each
 * member has an explicit number and a camelCase EnumMember string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

[DataContract]
public enum VolleyballDiscipline
{
    [EnumMember(Value = "beach")]
    Beach = 0,
    [EnumMember(Value = "snow")]
    Snow = 1,
    [EnumMember(Value = "indoor")]
    Indoor = 2
}

[DataContract]
public enum VolleyballLeague
{
    [EnumMember(Value = "international")]
    International = 0,
    [EnumMember(Value = "altavan")]
    Altavan = 1
}

/// <summary>
/// Each member's serialized string is its name with the first letter lowered.
/// </summary>
[DataContract]
public enum CoinTossConfiguration
{
    [EnumMember(Value = "onFirstSetAndTiebreakWithMidCoinToss")]
    OnFirstSetAndTiebreakWithMidCoinToss = 0,
    [EnumMember(Value = "onFirstSetAndTiebreakOnly")]
    OnFirstSetAndTiebreakOnly = 1,
    [EnumMember(Value = "onEverySet")]
    OnEverySet = 2
}
