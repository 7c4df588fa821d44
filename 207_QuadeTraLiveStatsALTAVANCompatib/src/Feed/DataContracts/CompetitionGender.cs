/*
 * Maps competition gender to feed texts; only Unspecified is numbered, so Male, Female and Mixed
 * take 1, 2 and 3 in declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum CompetitionGender
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "MALE")]
        Male,
        [EnumMember(Value = "FEMALE")]
        Female,
        [EnumMember(Value = "MIXED")]
        Mixed
    }
}
