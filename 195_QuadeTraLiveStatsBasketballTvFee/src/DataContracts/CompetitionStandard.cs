/*
 * Competition level codes, each written as an uppercase wire Value. Unspecified is member 0 and
 * therefore the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum CompetitionStandard
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "OLYMPICS")]
        Olympics,
        /// <summary>
        /// Multi-word Values use underscores while member names use PascalCase. For example,
        /// "WORLD_CHAMPIONSHIPS" maps to WorldChampionships.
        /// </summary>
        [EnumMember(Value = "WORLD_CHAMPIONSHIPS")]
        WorldChampionships,
        [EnumMember(Value = "ZONE_CHAMPIONSHIPS")]
        ZoneChampionships,
        [EnumMember(Value = "NONCONTINENTAL_CHAMPIONSHIPS")]
        NonContinentalChampionships,
        [EnumMember(Value = "FRIENDLIES")]
        Friendlies,
        [EnumMember(Value = "INTERNATIONAL")]
        International,
        [EnumMember(Value = "REGION")]
        Region,
        [EnumMember(Value = "ELITE")]
        Elite,
        [EnumMember(Value = "TIER2")]
        Tier2,
        [EnumMember(Value = "TIER3")]
        Tier3,
        [EnumMember(Value = "GRASS_ROOTS")]
        GrassRoots
    }
}
