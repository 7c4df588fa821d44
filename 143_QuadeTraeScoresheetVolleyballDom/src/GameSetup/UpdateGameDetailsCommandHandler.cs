/*
 * Loads a fixture's game setup and applies game details, ruleset and officials from one command,
 * each publishing an event only if it changed. It then stores the setup.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameSetup
{
    public class UpdateGameDetailsCommandHandler : VolleyballCommandHandler<UpdateGameDetailsCommand>
    {
        public UpdateGameDetailsCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(UpdateGameDetailsCommand command)
        {
            var gameSetup = Repository.GetStaticAggregate<GameSetup>(command.FixtureId);

            gameSetup.UpdateGameDetails(command.GameDetails);
            gameSetup.UpdateRuleset(command.Ruleset);
            // A null officials list leaves the current officials as they are.
            gameSetup.UpdateOfficials(command.Officials);

            Repository.Store(gameSetup);
        }
    }
}
