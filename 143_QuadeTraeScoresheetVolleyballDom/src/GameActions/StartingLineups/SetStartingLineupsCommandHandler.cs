/*
 * Replaces the lineup of an existing starting-lineups action. Validation against the fixture's
 * game setup runs first, so an invalid lineup throws before the aggregate is loaded or changed;
 * the action is then updated and stored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Validations;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.StartingLineups
{
    public class SetStartingLineupsCommandHandler : VolleyballCommandHandler<SetStartingLineupsCommand>
    {
        public SetStartingLineupsCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetStartingLineupsCommand command)
        {
            var gameSetup = Repository.GetStaticAggregate<Domain.GameSetup.GameSetup>(command.FixtureId);
            GameValidator.ValidateStartingLineups(command.StartingLineup, gameSetup);

            var startingLineups =
                Repository.Get<Domain.GameActions.StartingLineups.StartingLineups>(command.FixtureId,
                    command.StartingLineupId);
            // Unlike the edit path, this always publishes a set event, even when the lineup is
            // unchanged, and it leaves the user flag alone.
            startingLineups.SetStartingLineups(command.StartingLineup);

            Repository.Store(startingLineups);
        }
    }
}
