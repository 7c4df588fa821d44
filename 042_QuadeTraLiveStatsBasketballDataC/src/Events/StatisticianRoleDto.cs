/*
 * Statistician roles serialized as strings; Opertator, the default at 0, is written exactly as
 * "opertator".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum StatisticianRoleDto
{
    [EnumMember(Value = "opertator")] Opertator,
    [EnumMember(Value = "caller")] Caller,
}
