using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the different standards a competition can be.
    /// </summary>
    [DataContract]
    public enum CompetitionStandard
    {
        /// <summary>
        /// The empty value is the default. The other wire strings use uppercase with underscores,
        /// and that spelling must be kept exactly for parsing to succeed.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Olympic standard.
        /// </summary>
        [EnumMember(Value = "OLYMPICS")]
        Olympics,

        /// <summary>
        /// World Championships standard.
        /// </summary>
        [EnumMember(Value = "WORLD_CHAMPIONSHIPS")]
        WorldChampionships,

        /// <summary>
        /// Zone Championships standard.
        /// </summary>
        [EnumMember(Value = "ZONE_CHAMPIONSHIPS")]
        ZoneChampionships,

        /// <summary>
        /// Non continental Championships standard.
        /// </summary>
        [EnumMember(Value = "NONCONTINENTAL_CHAMPIONSHIPS")]
        NonContinentalChampionships,

        /// <summary>
        /// Friendlies standard.
        /// </summary>
        [EnumMember(Value = "FRIENDLIES")]
        Friendlies,

        /// <summary>
        /// International standard.
        /// </summary>
        [EnumMember(Value = "INTERNATIONAL")]
        International,

        /// <summary>
        /// Region standard.
        /// </summary>
        [EnumMember(Value = "REGION")]
        Region,

        /// <summary>
        /// Elite standard.
        /// </summary>
        [EnumMember(Value = "ELITE")]
        Elite,

        /// <summary>
        /// Tier 2 standard.
        /// </summary>
        [EnumMember(Value = "TIER2")]
        Tier2,

        /// <summary>
        /// Tier 3 standard.
        /// </summary>
        [EnumMember(Value = "TIER3")]
        Tier3,

        /// <summary>
        /// Grass roots standard.
        /// </summary>
        [EnumMember(Value = "GRASS_ROOTS")]
        GrassRoots,
    }
}
