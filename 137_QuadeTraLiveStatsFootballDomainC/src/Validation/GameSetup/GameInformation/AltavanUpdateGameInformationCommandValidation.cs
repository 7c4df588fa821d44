/*
 * Checks an UpdateGameInformationCommand with two rules: the Altavan officials validation, then
 * GameRulesValidation of half lengths and of rule changes against the current phase.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    public class AltavanUpdateGameInformationCommandValidation : GameSetupCommandValidation<UpdateGameInformationCommand>
    {
        public AltavanUpdateGameInformationCommandValidation()
        {
            AddValidation(new AltavanGameOfficialsValidation());
            AddValidation(new GameRulesValidation());
        }
    }
}
