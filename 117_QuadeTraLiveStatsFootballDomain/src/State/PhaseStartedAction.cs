/*
 * Game action marking the start of a period, with no owning team; deleting it yields a
 * period-start deleted event carrying this action's id.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class PhaseStartedAction : GameAction, IPhaseAction
    {
        public PhaseStartedAction(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override Team Team => null;

        public override Events.Event CreateDeleteEvent(string fixtureId, DateTime deletedTime)
        {
            // Filled in by hand, like the end action's event: the deletion time is the caller's,
            // and the event time is read from the system clock at creation.
            return new PeriodStartDeletedEvent
            {
                FixtureId = fixtureId,
                DeletedTimeUtc = deletedTime,
                GameActionId = Id,
                UtcEventTime = DateTime.UtcNow,
            };
        }
    }
}
