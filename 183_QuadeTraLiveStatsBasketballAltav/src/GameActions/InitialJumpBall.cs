/*
 * A jump ball that starts a period, with no team of its own and with optional won and lost actions
 * reported as its children.
 */
using QuadeTra.LiveStats.Core;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class InitialJumpBall : JumpBall
    {
        public override Team Team { get { return null; } }

        public JumpBallWon Won { get; set; }

        public JumpBallLost Lost { get; set; }

        public override ActionSubtype Reason { get { return ActionSubtype.StartPeriod; } }

        public InitialJumpBall(int id,GameTime gameTime) : base(id,gameTime) { }

        public override IEnumerable<GameAction> GetChildren()
        {
            // Won and Lost come first, followed by the base class's children.
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            // Empty slots are skipped, so an unset Won or Lost adds nothing.
            if (Won != null) yield return Won;
            if (Lost != null) yield return Lost;
        }

        public override void RemoveChild(GameAction gameAction)
        {
            base.RemoveChild(gameAction);

            // Slots are matched by reference and cleared, so GetDeclaredChildren stops yielding
            // the removed action.
            if (Won == gameAction) Won = null;
            if (Lost == gameAction) Lost = null;
        }
    }
}
