/*
 * Registers a block as a game action that points, through FieldGoalId, to the blocked field goal
 * and is credited to PlayerId. Both ids are stored unchecked. The shorter constructor uses the
 * current UTC time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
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

        public BlockRegisteredEvent(string fixtureId, int gameActionId, int fieldGoalId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, fieldGoalId, playerId)
        {
        }
    }
}
