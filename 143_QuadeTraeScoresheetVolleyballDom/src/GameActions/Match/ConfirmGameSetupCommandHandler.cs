/*
 * Confirms a fixture's game setup. It loads the setup aggregate and validates each of its parts.
 * Only then does it move the match aggregate out of NotStarted and store it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Validations;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match
{
    public class ConfirmGameSetupCommandHandler : VolleyballCommandHandler<ConfirmGameSetupCommand>
    {
        public ConfirmGameSetupCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(ConfirmGameSetupCommand command)
        {
            var gameSetup = Repository.GetStaticAggregate<GameSetup.GameSetup>(command.FixtureId);

            // Validation comes first, so if a validator throws, the match is never loaded,
            // confirmed or stored.
            ValidateGameSetup(gameSetup);

            var match = Repository.GetStaticAggregate<Match>(command.FixtureId);

            match.ConfirmGameSetup();

            Repository.Store(match);
        }

        /// <summary>
        /// Checks game details, ruleset and officials one by one, and passes both teams' details
        /// and both teams' players as pairs.
        /// </summary>
        private static void ValidateGameSetup(GameSetup.GameSetup gameSetup)
        {
            GameSetupValidator.ValidateGameDetails(gameSetup.GameDetails);
            GameSetupValidator.ValidateRuleset(gameSetup.Ruleset);
            GameSetupValidator.ValidateOfficials(gameSetup.Officials);
            GameSetupValidator.ValidateTeamDetails(gameSetup.TeamOneDetails, gameSetup.TeamTwoDetails);
            GameSetupValidator.ValidateTeamPlayers(gameSetup.TeamOnePlayers, gameSetup.TeamTwoPlayers);
        }
    }
}
