/*
 * Competition levels; the wire form of each is its EnumMember Value, such as GRASS_ROOTS for
 * GrassRoots, while numeric values follow declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum CompetitionStandard
{
    [EnumMember(Value = "GRASS_ROOTS")]
    GrassRoots,
    [EnumMember(Value = "OLYMPICS")]
    Olympics,
    [EnumMember(Value = "WORLD_CHAMPIONSHIPS")]
    WorldChampionships,
    [EnumMember(Value = "ZONE_CHAMPIONSHIPS")]
    ZoneChampionships,
    [EnumMember(Value = "NONCONTINENTAL_CHAMPIONSHIPS")]
    NoncontinentalChampionships,
    [EnumMember(Value = "FRIENDLIES")]
    Friendlies,
    [EnumMember(Value = "INTERNATIONAL")]
    International,
    [EnumMember(Value = "REGION")]
    Region,
    [EnumMember(Value = "ELITE")]
    Elite,
    /// <summary>
    /// The tier values TIER2 and TIER3 carry no underscore, unlike the multi-word values above.
    /// </summary>
    [EnumMember(Value = "TIER2")]
    Tier2,
    [EnumMember(Value = "TIER3")]
    Tier3
}
