/*
 * Handles a switch-court-side command: loads the game action by fixture and action id, flips its
 * court side, then stores it back.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common
{
    public class SwitchCourtSideCommandHandler : VolleyballCommandHandler<SwitchCourtSideCommand>
    {
        public SwitchCourtSideCommandHandler(IVolleyballRepository repository) : base(repository) { }

        protected override void Execute(SwitchCourtSideCommand command)
        {
            GameActionAggregate gameAction = Repository.GetOrDefault<GameActionAggregate>(command.FixtureId, command.ActionId);
            // An unknown action ends the command quietly, with nothing changed or stored.
            if(gameAction == null) return;

            gameAction.ChangeCourtSide();
            Repository.Store(gameAction);
        }
    }
}
