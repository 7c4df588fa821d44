/*
 * Lists the PlayerInfo records of one team in a fixture; the array is stored as given, and the
 * caller supplies the event time.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class TeamPlayersUpdatedEvent : Event
    {
        public TeamId TeamId { get; }

        public PlayerInfo[] Players { get; }

        public TeamPlayersUpdatedEvent(string fixtureId, DateTime utcEventTime, TeamId teamId, PlayerInfo[] players)
            : base(fixtureId, utcEventTime)
        {
            TeamId = teamId;
            Players = players;
        }
    }
}
