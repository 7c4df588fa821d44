/*
 * Enumerates competition standards, from grass roots through championships to elite and tiered
 * levels, each mapped to an upper-case, underscore-separated wire string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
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
        /// TIER2 and TIER3 have no underscore before the digit, unlike the multi-word values above,
        /// and the wire string must match exactly.
        /// </summary>
        [EnumMember(Value = "TIER2")]
        Tier2,

        [EnumMember(Value = "TIER3")]
        Tier3
    }
}
