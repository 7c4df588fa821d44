/*
 * Event carrying the member array of the team identified by TeamId. The array is kept by
 * reference, with no null check and no copy.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamMembersUpdatedEvent : Event
    {
        public TeamMembersUpdatedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, TeamMemberInfo[] members)
            : base(fixtureId, utcEventTime)
        {
            TeamId = teamId;
            Members = members;
        }

        public TeamId TeamId { get; }
        public TeamMemberInfo[] Members { get; }
    }
}
