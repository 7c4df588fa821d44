/*
 * Maps REGULAR and OVERTIME period strings onto members for data-contract serialization;
 * Unspecified is member zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum PeriodType
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "REGULAR")]
        Regular,

        [EnumMember(Value = "OVERTIME")]
        Overtime
    }
}
