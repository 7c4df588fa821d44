/*
 * GameActionEvent that ties a game action to a free throw through FreeThrowId, with the fixture
 * id, time and action id kept by the base.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    /// <summary>
    /// Marked Obsolete, so every use raises a compiler warning; ReboundRegisteredEvent.Automatic
    /// builds the replacement, a rebound with IsAddedBySystem set to true.
    /// </summary>
    [Obsolete("Use ReboundRegisteredEvent with isAddedBySystem=true instead.")]
    public class FreeThrowAutoReboundRegisteredEvent : GameActionEvent
    {
        public int FreeThrowId { get; }

        public FreeThrowAutoReboundRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            int freeThrowId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FreeThrowId = freeThrowId;
        }

        public FreeThrowAutoReboundRegisteredEvent(
            string fixtureId,
            int gameActionId,
            int freeThrowId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, freeThrowId)
        {
        }
    }
}
