/*
 * Competition gender codes with uppercase wire Values. Unspecified, as member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum CompetitionGender
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "MALE")]
        Male,
        [EnumMember(Value = "FEMALE")]
        Female,
        [EnumMember(Value = "MIXED")]
        Mixed
    }
}
