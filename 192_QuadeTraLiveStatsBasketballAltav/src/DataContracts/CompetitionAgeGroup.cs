/*
 * Maps the uppercase age group strings onto members for data-contract serialization; Unspecified,
 * member zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum CompetitionAgeGroup
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "JUNIOR")]
        Junior,

        [EnumMember(Value = "SENIOR")]
        Senior,

        [EnumMember(Value = "MASTERS")]
        Masters,
    }
}
