using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

/// <summary>
/// Has a DataContract attribute, like Person.
/// </summary>
[DataContract]
public class TeamMember : Person
{
    [DataMember(Name = "memberType")]
    public TeamMemberType? MemberType { get; set; }
}
