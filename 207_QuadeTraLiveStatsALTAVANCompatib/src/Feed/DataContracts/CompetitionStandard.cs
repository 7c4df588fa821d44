/*
 * Maps the level of a competition to the uppercase, underscore-separated texts the feed carries,
 * such as WORLD_CHAMPIONSHIPS for WorldChampionships.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum CompetitionStandard
    {
        /// <summary>
        /// Zero is the enum default, so a competition whose standard was never set serializes as
        /// this member.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "OLYMPICS")]
        Olympics = 1,
        [EnumMember(Value = "WORLD_CHAMPIONSHIPS")]
        WorldChampionships = 2,
        [EnumMember(Value = "ZONE_CHAMPIONSHIPS")]
        ZoneChampionships = 3,
        [EnumMember(Value = "NONCONTINENTAL_CHAMPIONSHIPS")]
        NonContinentalChampionships = 4,
        [EnumMember(Value = "FRIENDLIES")]
        Friendlies = 5, // tournements or matches of friendly nation
        [EnumMember(Value = "INTERNATIONAL")]
        International = 6,
        [EnumMember(Value = "REGION")]
        Region = 7,
        /// <summary>
        /// Elite, Tier2, Tier3 and GrassRoots keep the hand-set numbers 8 to 11, while
        /// serialization writes their texts rather than these numbers.
        /// </summary>
        [EnumMember(Value = "ELITE")]
        Elite = 8,
        [EnumMember(Value = "TIER2")]
        Tier2 = 9,
        [EnumMember(Value = "TIER3")]
        Tier3 = 10,
        [EnumMember(Value = "GRASS_ROOTS")]
        GrassRoots = 11
    }
}
