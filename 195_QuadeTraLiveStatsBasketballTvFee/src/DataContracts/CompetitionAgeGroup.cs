/*
 * Age group of a competition. Its Values are uppercase, and Unspecified, as member 0, is the
 * default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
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
        Masters
    }
}
