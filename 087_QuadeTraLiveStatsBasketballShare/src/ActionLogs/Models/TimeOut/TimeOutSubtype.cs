/*
 * Timeout kinds with fixed codes 45 to 48, so the default value of zero matches no member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;

[DataContract]
public enum TimeOutSubtype
{
    [EnumMember] Full = 45,
    [EnumMember] Short = 46,
    [EnumMember] Officials = 47,
    [EnumMember] Commercial = 48
}
