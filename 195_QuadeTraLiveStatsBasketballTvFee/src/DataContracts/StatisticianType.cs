/*
 * Statistician roles with uppercase wire Values. Unspecified, member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum StatisticianType
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "OPERATOR")]
        Operator,
        [EnumMember(Value = "CALLER")]
        Caller
    }
}
