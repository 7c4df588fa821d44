/*
 * Role of a referenced person. The EnumMember values give the camelCase names used in data
 * contract serialisation.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

[DataContract]
public enum PersonRole
{
    [EnumMember(Value = "player")]
    Player,
    [EnumMember(Value = "teamMember")]
    TeamMember,
    [EnumMember(Value = "official")]
    Official
}
