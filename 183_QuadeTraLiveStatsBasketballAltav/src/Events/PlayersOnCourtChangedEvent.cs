/*
 * Records which player ids are on court for one team of a fixture. The id sequence is checked
 * through Guard and then wrapped in a ReadOnlySet. The shorter constructor stamps the event time
 * with DateTime.UtcNow.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class PlayersOnCourtChangedEvent : Event
    {
        public TeamId TeamId { get; }
        public ReadOnlySet<int> PlayerOnCourtIds { get; }

        public PlayersOnCourtChangedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, IEnumerable<int> playerOnCourtIds)
            : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(playerOnCourtIds, nameof(playerOnCourtIds));

            TeamId = teamId;
            PlayerOnCourtIds = new ReadOnlySet<int>(playerOnCourtIds);
        }

        /// <summary>
        /// Passes DateTime.UtcNow as the event time, so the timestamp is taken when the event is
        /// built.
        /// </summary>
        public PlayersOnCourtChangedEvent(string fixtureId, TeamId teamId, IEnumerable<int> playerOnCourtIds)
            : this(fixtureId, DateTime.UtcNow, teamId, playerOnCourtIds)
        {
        }
    }
}
