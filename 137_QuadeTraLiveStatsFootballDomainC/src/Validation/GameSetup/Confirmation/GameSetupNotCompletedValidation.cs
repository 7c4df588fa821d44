/*
 * Accepts any football command only while the fixture is in the PreGame state; in every other
 * state it throws SetupAlreadyConfirmed with the GameSetupIsAlreadyConfirmed message. It tests the
 * game state, not the IsSetupConfirmed flag that GameSetupIsNotConfirmedValidation reads.
 */
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation
{
    internal class GameSetupNotCompletedValidation : ICommandValidation<FootballCommandBase>
    {
        public void Validate(FootballCommandBase command, Fixture fixture)
        {
            if (fixture.State != GameState.PreGame)
            {
                throw ErrorCodes.Setup.SetupAlreadyConfirmed.Exception(
                    Resources.GameSetupIsAlreadyConfirmed);
            }
        }
    }
}
