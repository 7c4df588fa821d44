/*
 * GameActionEvent for a new block game action, linking it to a field goal through FieldGoalId and
 * to a player through PlayerId, with the fixture id, time and action id kept by the base.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class BlockRegisteredEvent : GameActionEvent
    {
        public int FieldGoalId { get; }

        public int PlayerId { get; }

        public BlockRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int fieldGoalId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FieldGoalId = fieldGoalId;
            PlayerId = playerId;
        }

        /// <summary>
        /// Convenience overload that uses DateTime.UtcNow as the event time; the argument order
        /// otherwise matches the main constructor.
        /// </summary>
        public BlockRegisteredEvent(string fixtureId, int gameActionId, int fieldGoalId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, fieldGoalId, playerId)
        {
        }
    }
}
