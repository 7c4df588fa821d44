/*
 * Statistician roles, operator or caller, serialized by their lower-case EnumMember strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

[DataContract]
public enum StatisticianRole
{
    [EnumMember(Value = "operator")]
    Operator,

    [EnumMember(Value = "caller")]
    Caller,
}
