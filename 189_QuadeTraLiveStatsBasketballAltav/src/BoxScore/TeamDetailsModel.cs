/*
 * Extracts a team's display code, name, head coach and assistant coaches from the raw team info
 * and member list. Person names are built in international or local form according to the flag.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.BoxScore
{
    public class TeamDetailsModel
    {
        private readonly List<Person> assistantCoaches;
        public string Code { get; }
        public string Name { get; }
        public Person Coach { get; }
        public IReadOnlyList<Person> AssistantCoaches => assistantCoaches;

        public TeamDetailsModel(TeamGeneralInfoDto teamInfo, TeamMemberInfoDto[] teamMembers, bool useInternationalNames)
        {
            if (teamInfo != null)
            {
                Name = teamInfo.Name;
                // LongCode wins unless it is null or empty, in which case ShortCode is used. A
                // null teamInfo leaves both Name and Code null.
                Code = string.IsNullOrEmpty(teamInfo.LongCode) ? teamInfo.ShortCode : teamInfo.LongCode;
            }

            // Created unconditionally, so AssistantCoaches is never null, even with no members.
            assistantCoaches = new List<Person>();

            if (teamMembers != null)
            {
                foreach (var member in teamMembers)
                {
                    var teamMember = new Person(member, useInternationalNames);
                    if (member.Type == DataContracts.TeamMemberTypeDto.Coach)
                    {
                        // If several members are coaches, the last one in the array is kept.
                        // Member types other than coach and assistant coach are dropped.
                        Coach = teamMember;
                    }
                    else if (member.Type == DataContracts.TeamMemberTypeDto.AssistantCoach)
                    {
                        assistantCoaches.Add(teamMember);
                    }
                }
            }
        }
    }
}
