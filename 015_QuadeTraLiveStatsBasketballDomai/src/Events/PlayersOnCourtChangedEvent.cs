/*
 * Event listing which player ids are on court for one team. The first constructor checks the id
 * sequence with Guard and wraps it in a ReadOnlySet. The second constructor stamps the event with
 * DateTime.UtcNow as its time.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class PlayersOnCourtChangedEvent : Event
    {
        public PlayersOnCourtChangedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, IEnumerable<int> playerOnCourtIds)
            : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(playerOnCourtIds, nameof(playerOnCourtIds));

            TeamId = teamId;
            PlayerOnCourtIds = new ReadOnlySet<int>(playerOnCourtIds);
        }

        public PlayersOnCourtChangedEvent(string fixtureId, TeamId teamId, IEnumerable<int> playerOnCourtIds)
            : this(fixtureId, DateTime.UtcNow, teamId, playerOnCourtIds)
        {
        }

        public TeamId TeamId { get; }

        public ReadOnlySet<int> PlayerOnCourtIds { get; }
    }
}
