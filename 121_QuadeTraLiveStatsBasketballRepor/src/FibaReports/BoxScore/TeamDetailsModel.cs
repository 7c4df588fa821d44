/*
 * Turns a team's general info and member list into the name and code shown on the box score,
 * choosing international or local naming from one flag. It also keeps the head coach and the
 * assistant coaches as person models.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Models;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.BoxScore
{
    public class TeamDetailsModel
    {
        private readonly List<PersonModel> _assistantCoaches;

        public string Code { get; }
        
        public string Name { get; }
        
        public PersonModel Coach { get; }

        public IReadOnlyList<PersonModel> AssistantCoaches => _assistantCoaches;
        
        public TeamDetailsModel(TeamGeneralInfoDtoV2 teamInfo, TeamMemberInfoDtoV2[] teamMembers, bool useInternationalNames)
        {
            // With no team info, Name and Code stay null.
            if (teamInfo != null)
            {
                Name = teamInfo.GetName(useInternationalNames ? NamesFormat.International : NamesFormat.Local);
                Code = teamInfo.GetCode(useInternationalNames ? NamesFormat.International : NamesFormat.Local);
            }

            // Created before the null check, so AssistantCoaches is an empty list rather than null
            // when no members are given.
            _assistantCoaches = new List<PersonModel>();
            if (teamMembers != null)
            {
                foreach (var member in teamMembers)
                {
                    // A person is built for every member, but only coaches and assistant coaches
                    // are kept; if several coaches appear, the last one wins.
                    var person = new PersonModel(member, useInternationalNames);
                    if (member.Type == TeamMemberTypeDto.Coach)
                    {
                        Coach = person;
                    }
                    else if (member.Type == TeamMemberTypeDto.AssistantCoach)
                    {
                        _assistantCoaches.Add(person);
                    }
                }
            }
        }
    }
}
