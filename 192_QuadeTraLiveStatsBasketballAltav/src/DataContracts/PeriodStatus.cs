/*
 * Maps the uppercase period state strings onto members for data-contract serialization;
 * Unspecified is member zero. ActionSubType holds the same words in lowercase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum PeriodStatus
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "PENDING")]
        Pending,

        [EnumMember(Value = "STARTED")]
        Started,

        [EnumMember(Value = "ENDED")]
        Ended,

        [EnumMember(Value = "CONFIRMED")]
        Confirmed,
    }
}
