/*
 * A team member: a Person plus a member type fixed at construction, and a deleted flag and license
 * that Team.SetTeamMembers can overwrite later.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal class TeamMember : Person
    {
        public TeamMemberTypeDto MemberType { get; }
        public bool IsDeleted { get; set; }
        public string License { get; set; }
        
        public TeamMember(Id id, int pno, string name, string surname, string internationalName, string internationalSurname, TeamMemberTypeDto memberType,
            string tvName, string nickname, string nationalityCodeIoc, string namePronunciation, bool isDeleted, string license)
            : base(id, pno, name, surname, internationalName, internationalSurname, tvName, nickname, nationalityCodeIoc, namePronunciation)
        {
            // These checks run only after the base constructor has already received name and
            // surname.
            Guard.ArgumentNotNull(name, "name");
            Guard.ArgumentNotNull(surname, "surname");

            MemberType = memberType;
            IsDeleted = isDeleted;
            License = license;
        }
    }
}
