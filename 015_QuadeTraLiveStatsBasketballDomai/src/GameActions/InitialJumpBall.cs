/*
 * Models the opening jump ball, which belongs to no team. It holds optional Won and Lost results
 * that are reported as its children, and possession follows the team of the Won result.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class InitialJumpBall : JumpBall
    {
        public override Team Team => null;

        public JumpBallWon Won { get; set; }

        public JumpBallLost Lost { get; set; }

        public InitialJumpBall(int id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override TeamIdDto? GetBallPossession()
        {
            // Stays null until a Won result with a team is attached.
            return Won?.Team?.Id;
        }

        public override IEnumerable<GameAction> GetChildren()
        {
            // Won and Lost are listed first, followed by whatever the base class reports.
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (Won != null)
            {
                yield return Won;
            }

            if (Lost != null)
            {
                yield return Lost;
            }
        }

        public override void RemoveChild(GameAction gameAction)
        {
            // The base removal runs first; then the matching Won or Lost slot is cleared so it is
            // no longer yielded by GetChildren or used for possession.
            base.RemoveChild(gameAction);

            if (Won == gameAction)
            {
                Won = null;
            }

            if (Lost == gameAction)
            {
                Lost = null;
            }
        }
    }
}
