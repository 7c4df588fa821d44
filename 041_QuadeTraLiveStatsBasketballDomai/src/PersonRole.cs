/*
 * Role of a person in an action. Through the EnumMember values it is written on the wire as
 * "player", "teamMember" or "official" rather than by member name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public enum PersonRole
{
    [EnumMember(Value = "player")] Player,
    [EnumMember(Value = "teamMember")] TeamMember,
    [EnumMember(Value = "official")] Official
}
