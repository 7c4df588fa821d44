/*
 * Loads a fixture's game setup and passes both teams' details to it. The setup numbers new team
 * and staff ids and publishes only on a change, and the handler then stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameSetup
{
    internal class UpdateTeamDetailsCommandHandler : VolleyballCommandHandler<UpdateTeamDetailsCommand>
    {
        public UpdateTeamDetailsCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(UpdateTeamDetailsCommand command)
        {
            var gameSetup = Repository.GetStaticAggregate<GameSetup>(command.FixtureId);

            gameSetup.UpdateTeamDetails(command.TeamOne, command.TeamTwo);

            Repository.Store(gameSetup);
        }
    }
}
