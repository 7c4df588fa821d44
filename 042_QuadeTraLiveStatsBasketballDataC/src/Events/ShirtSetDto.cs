/*
 * Shirt set serialized as strings; Unknown is 0, so an unset field reads as unknown.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public enum ShirtSetDto
{
    [EnumMember(Value = "unknown")] Unknown,
    [EnumMember(Value = "home")] Home,
    [EnumMember(Value = "away")] Away
}
