/*
 * Event tying a TeamGeneralInfo to the team it describes, identified by TeamId. Neither value is
 * checked, and both are exposed read-only.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamGeneralInfoUpdatedEvent : Event
    {
        public TeamGeneralInfoUpdatedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, TeamGeneralInfo teamInfo)
            : base(fixtureId, utcEventTime)
        {
            TeamId = teamId;
            TeamInfo = teamInfo;
        }

        public TeamId TeamId { get; }
        public TeamGeneralInfo TeamInfo { get; }
    }
}
