/*
 * Distinguishes regular periods from overtime by uppercase wire Values. Unspecified, member 0, is
 * the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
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
