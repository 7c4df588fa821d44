/*
 * Person roles serialized as strings; TeamMember goes over the wire as "coach", not under its own
 * name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum PersonRoleDto
{
    [EnumMember(Value = "player")] Player,
    [EnumMember(Value = "coach")] TeamMember,
    [EnumMember(Value = "official")] Official
}
