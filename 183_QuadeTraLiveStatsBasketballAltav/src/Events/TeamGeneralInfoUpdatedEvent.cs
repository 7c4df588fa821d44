/*
 * Assigns a TeamGeneralInfo to one team of a fixture; the event time comes from the caller, and
 * the info object is kept by reference.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamGeneralInfoUpdatedEvent : Event
    {
        public TeamId TeamId { get; }

        public TeamGeneralInfo TeamInfo { get; }

        public TeamGeneralInfoUpdatedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, TeamGeneralInfo teamInfo)
            : base(fixtureId, utcEventTime)
        {
            TeamId = teamId;
            TeamInfo = teamInfo;
        }
    }
}
