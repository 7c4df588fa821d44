/*
 * Marks a jump ball at a given time; it sets no team or player and is hidden from the play-by-play
 * list.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public sealed class JumpBall : GameAction
    {
        public override bool ShouldAppearInPlayByPlay => false;

        public JumpBall(int id, GameTime time) 
            : base(id)
        {
            Time = time;
        }
    }
}
