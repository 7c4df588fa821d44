/*
 * A team staff member: a pre-game person plus an optional member role.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class TeamMember : Person
    {
        [DataMember(Name = "memberType")] public TeamMemberType? MemberType { get; set; }
    }
}
