/*
 * Game action recording that a match was abandoned, with a free-text reason and an abandon type
 * that are set after construction. It belongs to no team, and deleting it produces a generic
 * GameActionDeletedEvent.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using SharedGameAbandonType = QuadeTra.LiveStats.Football.Domain.Events.Phases.GameAbandonType;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class GameAbandon : GameAction
    {
        public GameAbandon(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override Team Team => null;
        public string Reason { get; set; }
        public SharedGameAbandonType Type { get; set; }

        public override Event CreateDeleteEvent(string fixtureId, System.DateTime deletedTimeUtc)
        {
            return this.CreateDeleteEvent<Events.GameActionDeletedEvent>(fixtureId, deletedTimeUtc);
        }
    }
}
