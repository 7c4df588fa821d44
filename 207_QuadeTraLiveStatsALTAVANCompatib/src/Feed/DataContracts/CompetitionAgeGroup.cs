/*
 * Maps competition age groups to the uppercase texts the feed uses; zero, the enum default, stands
 * for an unset group.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum CompetitionAgeGroup
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "JUNIOR")]
        Junior = 1,
        [EnumMember(Value = "SENIOR")]
        Senior = 2,
        [EnumMember(Value = "MASTERS")]
        Masters = 3 // V40/V50
    }
}
