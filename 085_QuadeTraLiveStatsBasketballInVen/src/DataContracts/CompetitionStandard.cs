/*
 * Competition standard levels, written and read as uppercase EnumMember text, with Unspecified
 * first as the default. Multi-word texts use underscores, which the PascalCase member names drop.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum CompetitionStandard
    {
        /// <summary>
        /// Unspecified competition standard.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "OLYMPICS")]
        Olympics,

        /// <summary>
        /// For example, WORLD_CHAMPIONSHIPS maps to WorldChampionships, and
        /// NONCONTINENTAL_CHAMPIONSHIPS maps to NonContinentalChampionships.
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
