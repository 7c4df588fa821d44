/*
 * Left or right side as serialized strings, with Undefined as 0, the default when unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum LocationDto
{
    [EnumMember(Value = "undefined")] Undefined,
    [EnumMember(Value = "left")] Left,
    [EnumMember(Value = "right")] Right
}
