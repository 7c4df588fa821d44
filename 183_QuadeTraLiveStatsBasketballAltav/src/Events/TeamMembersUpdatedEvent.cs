/*
 * Lists the members of one team in a fixture; the array is kept as passed, so a null or empty
 * array is not turned into anything else.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamMembersUpdatedEvent : Event
    {
        public TeamId TeamId { get; }

        public TeamMemberInfo[] Members { get; }

        public TeamMembersUpdatedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, TeamMemberInfo[] members)
            : base(fixtureId, utcEventTime)
        {
            TeamId = teamId;
            Members = members;
        }
    }
}
