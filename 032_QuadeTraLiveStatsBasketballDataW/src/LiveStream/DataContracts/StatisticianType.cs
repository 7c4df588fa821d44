/*
 * Maps the statistician role to upper-case strings, with Unspecified as the default zero member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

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
