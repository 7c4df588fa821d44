/*
 * Event holding the number of timeouts each team still has. It is marked Obsolete, so any use of
 * it is flagged. Both counts are checked for a lower bound before they are stored.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Timeouts
{
    [Obsolete("No longer calculated in domain. Calculation logic extracted to Aggregators.Common")]
    public class AvailableTimeoutsCountChangedEvent : Event
    {
        public AvailableTimeoutsCountChangedEvent(string fixtureId, DateTime utcEventTime, int team1TimeoutsCount, int team2TimeoutsCount)
            : base(fixtureId, utcEventTime)
        {
            // Guard checks each count against a lower bound of 0, so 0 and 3 pass and -1 does not.
            // The checks run before either property is set.
            Guard.ArgumentGreaterOrEqual(team1TimeoutsCount, 0, nameof(team1TimeoutsCount));
            Guard.ArgumentGreaterOrEqual(team2TimeoutsCount, 0, nameof(team2TimeoutsCount));

            Team1TimeoutsCount = team1TimeoutsCount;
            Team2TimeoutsCount = team2TimeoutsCount;
        }

        public AvailableTimeoutsCountChangedEvent(string fixtureId, int team1TimeoutsCount, int team2TimeoutsCount)
            : this(fixtureId, DateTime.UtcNow, team1TimeoutsCount, team2TimeoutsCount)
        {
        }

        public int Team1TimeoutsCount { get; }
        public int Team2TimeoutsCount { get; }
    }
}
