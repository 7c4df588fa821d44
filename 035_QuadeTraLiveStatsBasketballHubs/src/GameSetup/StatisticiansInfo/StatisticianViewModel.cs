/*
 * Describes one statistician as a data contract with a numeric id, a name, a surname and a role,
 * each marked required for deserialization.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.StatisticiansInfo;

[DataContract]
[SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "<ReSharper>")]
[SuppressMessage(
    "Major Code Smell",
    "S3459:Remove this unused auto-property initializer or cause it to be used",
    Justification = "<auto properties>")]
public class StatisticianViewModel
{
    [DataMember(IsRequired = true, Name = JsonKeys.Id)]
    public int Id { get; set; } = 0;

    [DataMember(IsRequired = true, Name = JsonKeys.Name)]
    public string Name { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Surname)]
    public string Surname { get; set; }

    /// <summary>
    /// The role key is a literal string, not a JsonKeys constant, so changing the shared key
    /// constants leaves it as "role".
    /// </summary>
    [DataMember(IsRequired = true, Name = "role")]
    public StatisticianRoleDto Role { get; set; }
}
