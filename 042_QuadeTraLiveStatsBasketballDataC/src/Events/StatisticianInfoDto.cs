/*
 * Identifies one statistician by numeric id, role and optional name and surname; it has only the
 * implicit parameterless constructor, so every value comes from the property setters.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using System.Runtime.Serialization;

[DataContract]
public class StatisticianInfoDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "role")]
    public StatisticianRoleDto Role { get; set; }

    [DataMember(Name = "name")]
    public string? Name { get; set; }

    [DataMember(Name = "surname")]
    public string? Surname { get; set; }
}
