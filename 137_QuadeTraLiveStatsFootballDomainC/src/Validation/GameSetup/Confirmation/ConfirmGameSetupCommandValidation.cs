/*
 * Registers two checks for ConfirmGameSetupCommand: GameSetupIsNotConfirmedValidation, which
 * rejects a fixture whose setup is already confirmed, and GameSetupNotMissingDataValidation.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation
{
    using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

    internal class ConfirmGameSetupCommandValidation : FootballCommandValidation<ConfirmGameSetupCommand>
    {
        public ConfirmGameSetupCommandValidation()
        {
            AddValidation(new GameSetupIsNotConfirmedValidation());
            AddValidation(new GameSetupNotMissingDataValidation());
        }
    }
}
