/*
 * Requires setup commands to ask for validation once the fixture has left the pre-game state.
 * While the fixture is PreGame any command passes; after that, a command with Validate set to
 * false throws SetupValidationRequired.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation
{
    internal class EnforceValidatedGameSetupAfterSetupConfirmedValidation : ICommandValidation<GameSetupCommandBase>
    {
        public void Validate(GameSetupCommandBase command, Fixture fixture)
        {
            if (fixture.State == GameState.PreGame)
            {
                return;
            }

            if (!command.Validate)
            {
                throw ErrorCodes.Game.SetupValidationRequired.Exception(Resources.GameState_ValidateIsPreGame_You_cannot_save_setup_without_validation_when_pregame_state_has_been_finished_);
            }
        }
    }
}
