/*
 * Rejects ConfirmGameSetupCommand when the fixture's setup is already confirmed. It throws
 * SetupAlreadyConfirmed without a custom message, so confirming twice fails.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation
{
    internal class GameSetupIsNotConfirmedValidation : ICommandValidation<ConfirmGameSetupCommand>
    {
        public void Validate(ConfirmGameSetupCommand command, Fixture fixture)
        {
            if (fixture.IsSetupConfirmed)
            {
                throw ErrorCodes.Setup.SetupAlreadyConfirmed.Exception();
            }
        }
    }
}
