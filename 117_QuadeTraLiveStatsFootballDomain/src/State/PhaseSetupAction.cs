/*
 * Game action recording phase setup, with no owning team; its deletion is reported through the
 * base helper as a phase-setup-specific deleted event.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class PhaseSetupAction : GameAction, IPhaseAction
    {
        public PhaseSetupAction(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override Team Team => null;

        public override Events.Event CreateDeleteEvent(string fixtureId, System.DateTime deletedTimeUtc)
        {
            // The generic parameter picks the phase-setup event type over the generic one.
            return CreateDeleteEvent<PhaseSetupDeletedEvent>(fixtureId, deletedTimeUtc);
        }
    }
}
