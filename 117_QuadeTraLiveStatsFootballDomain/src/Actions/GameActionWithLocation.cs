/*
 * Base for game actions that also carry a pitch location. Subclasses may override the location; it
 * adds nothing else.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal abstract class GameActionWithLocation : GameAction
    {
        protected GameActionWithLocation(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public virtual Location PitchLocation { get; set; }
    }
}
