/*
 * Builds the Football chain for update-game-information commands by registering the officials
 * check and then the game-rules check through AddValidation.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    public class FootballUpdateGameInformationCommandValidation : GameSetupCommandValidation<UpdateGameInformationCommand>
    {
        public FootballUpdateGameInformationCommandValidation()
        {
            AddValidation(new FootballGameOfficialsValidation());
            AddValidation(new GameRulesValidation());
        }
    }
}
