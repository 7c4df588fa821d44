/*
 * Game action recording a phase confirmation, with no owning team; deleting it produces the
 * generic game-action deleted event.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class PhaseConfirmAction : GameAction, IPhaseAction
    {
        public PhaseConfirmAction(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override Team Team => null;

        public override Events.Event CreateDeleteEvent(string fixtureId, System.DateTime deletedTimeUtc)
        {
            // Reuses the base helper, passing the generic deleted event type rather than a
            // phase-specific one.
            return CreateDeleteEvent<GameActionDeletedEvent>(fixtureId, deletedTimeUtc);
        }
    }
}
