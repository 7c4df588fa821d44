/*
 * Game action marking the end of a phase, with no owning team, optionally linked to a confirmation
 * action through a public field that nothing here assigns.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class PhaseEndAction : GameAction, IPhaseAction
    {
        public PhaseConfirmAction PhaseConfirm;

        public PhaseEndAction(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override Team Team => null;

        public override Events.Event CreateDeleteEvent(string fixtureId, DateTime deletedTime)
        {
            // Built directly rather than through the base helper; UtcEventTime takes the current
            // clock, while deletedTime is passed through as the deletion time.
            return new PeriodEndDeletedEvent
            {
                FixtureId = fixtureId,
                DeletedTimeUtc = deletedTime,
                GameActionId = Id,
                UtcEventTime = DateTime.UtcNow,
            };
        }
    }
}
