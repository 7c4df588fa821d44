/*
 * Event carrying one team's PlayerInfo array and the shirt set in use.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class TeamPlayersUpdatedEvent : Event
    {
        /// <summary>
        /// shirtSet is optional and falls back to ShirtSet.Unknown, so callers that do not know the
        /// shirt set can omit it. The players array is stored as given.
        /// </summary>
        public TeamPlayersUpdatedEvent(string fixtureId,
                                       DateTime utcEventTime,
                                       TeamId teamId,
                                       PlayerInfo[] players,
                                       ShirtSet shirtSet = ShirtSet.Unknown)
            : base(fixtureId, utcEventTime)
        {
            TeamId = teamId;
            Players = players;
            ShirtSet = shirtSet;
        }

        public TeamId TeamId { get; }

        public ShirtSet ShirtSet { get; }

        public PlayerInfo[] Players { get; }
    }
}
