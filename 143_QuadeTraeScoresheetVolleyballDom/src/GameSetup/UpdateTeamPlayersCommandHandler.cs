/*
 * Loads a fixture's game setup and passes both rosters to it. The setup numbers new players' ids
 * and zero Pnos and publishes only on a change, and the handler then stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameSetup
{
    internal class UpdateTeamPlayersCommandHandler : VolleyballCommandHandler<UpdateTeamPlayersCommand>
    {
        public UpdateTeamPlayersCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(UpdateTeamPlayersCommand command)
        {
            var gameSetup = Repository.GetStaticAggregate<GameSetup>(command.FixtureId);

            gameSetup.UpdatePlayers(command.TeamOnePlayers, command.TeamTwoPlayers);
            Repository.Store(gameSetup);
        }
    }
}
