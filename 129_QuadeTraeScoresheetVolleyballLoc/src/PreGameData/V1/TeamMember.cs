using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

/// <summary>
/// Has no DataContract attribute, unlike Person.
/// </summary>
public class TeamMember : Person
{
    [DataMember(Name = "memberType")]
    public TeamMemberType? MemberType { get; set; }
}
