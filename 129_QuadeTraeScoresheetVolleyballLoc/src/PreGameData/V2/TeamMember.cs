/*
 * V2 team staff member: a Person plus an optional role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

public class TeamMember : Person
{
    [DataMember(Name = "memberType")]
    public TeamMemberType? MemberType { get; set; }
}
