/*
 * Reports the available timeout count of each team in a fixture. Both counts go through Guard
 * before they are stored. The shorter constructor takes the event time from DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts
{
    public class AvailableTimeoutsCountChangedEvent : Event
    {
        public int Team1TimeoutsCount { get; }
        public int Team2TimeoutsCount { get; }

        public AvailableTimeoutsCountChangedEvent(string fixtureId, DateTime utcEventTime, int team1TimeoutsCount, int team2TimeoutsCount) 
            : base(fixtureId, utcEventTime)
        {
            // The lower bound is 0 inclusive: a count of 0 or 2 passes, -1 does not; team 1 is
            // checked before team 2.
            Guard.ArgumentGreaterOrEqual(team1TimeoutsCount, 0, nameof(team1TimeoutsCount));
            Guard.ArgumentGreaterOrEqual(team2TimeoutsCount, 0, nameof(team2TimeoutsCount));

            Team1TimeoutsCount = team1TimeoutsCount;
            Team2TimeoutsCount = team2TimeoutsCount;
        }

        public AvailableTimeoutsCountChangedEvent(string fixtureId, int team1TimeoutsCount, int team2TimeoutsCount)
            : this(fixtureId, DateTime.UtcNow, team1TimeoutsCount, team2TimeoutsCount)
        {
        }
    }
}
