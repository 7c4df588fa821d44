/*
 * Builds the Football chain for update-players commands in this order: shirt numbers, then line-up
 * rules with a starting captain required, then the check that deactivated players have no recorded
 * actions.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Players
{
    public class FootballUpdatePlayersCommandValidation : GameSetupCommandValidation<UpdatePlayersCommand>
    {
        public FootballUpdatePlayersCommandValidation()
        {
            var commandPlayerProvider = new UpdatePlayersCommandPlayers();

            AddValidation(new FootballPlayerShirtNumberValidation());
            AddValidation(new PlayersValidation<UpdatePlayersCommand>(commandPlayerProvider, isCaptainRequired: true));
            AddValidation(new PlayerDeactivationValidation());
        }
    }
}
