/*
 * Game action marking the end of a match. It belongs to no team, is also marked as a phase action,
 * and deleting it produces a GameFinishDeletedEvent rather than the generic deletion event.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class GameFinish : GameAction, IPhaseAction
    {
        public GameFinish(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override Team Team => null;


        public override Event CreateDeleteEvent(string fixtureId, System.DateTime deletedTime)
        {
            return this.CreateDeleteEvent<Events.Phases.GameFinishDeletedEvent>(fixtureId, deletedTime);
        }
    }
}
