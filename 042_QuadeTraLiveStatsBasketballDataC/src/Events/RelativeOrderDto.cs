/*
 * Before or after, serialized as strings; Before is 0, so it is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum RelativeOrderDto
{
    [EnumMember(Value = "before")] Before,
    [EnumMember(Value = "after")] After
}
