/*
 * Maps the uppercase competition gender strings onto members for data-contract serialization;
 * Unspecified, member zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {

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
