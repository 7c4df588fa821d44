/*
 * Maps the uppercase match type strings onto members for data-contract serialization; Unspecified,
 * member zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum MatchType
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "PRESEASON")]
        PreSeason,

        [EnumMember(Value = "REGULAR")]
        Regular,

        [EnumMember(Value = "FINALS")]
        Finals
    }
}
