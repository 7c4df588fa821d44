/*
 * A non-player Person on a team, with an optional member type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    public class TeamMember : Person
    {
        [DataMember(Name = "memberType")]
        public TeamMemberType? MemberType { get; set; }
    }
}
