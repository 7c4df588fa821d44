/*
 * Applies an edit to an existing starting-lineups action. The proposed lineup is validated against
 * the fixture's game setup before the action is loaded by its id, edited and stored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Validations;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.StartingLineups
{
	public class EditLineupsActionCommandHandler : VolleyballCommandHandler<EditStartingLineupsCommand>
    {
        public EditLineupsActionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(EditStartingLineupsCommand command)
        {
			var gameSetup = Repository.GetStaticAggregate<Domain.GameSetup.GameSetup>(command.FixtureId);
			GameValidator.ValidateStartingLineups(command.StartingLineup,gameSetup);

            var startingLineupAction = Repository.Get<Domain.GameActions.StartingLineups.StartingLineups>(command.FixtureId, command.ActionId);
            // No event is published when both team lineups and the user flag already match the
            // current state.
            startingLineupAction.EditLineupsAction(command.StartingLineup, command.IsUserFlagged);

            Repository.Store(startingLineupAction);
        }
    }
}
