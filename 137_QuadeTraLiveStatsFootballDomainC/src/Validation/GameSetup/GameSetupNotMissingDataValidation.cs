/*
 * Rejects a ConfirmGameSetupCommand until the fixture reports its setup as completed.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
   /// <summary>
   /// Validation that each game setup order is setted
   /// </summary>
   internal class GameSetupNotMissingDataValidation : ICommandValidation<ConfirmGameSetupCommand>
   {
      public void Validate(ConfirmGameSetupCommand command, Fixture fixture)
      {
         // The command's own contents are not read; only the fixture's completion flag decides.
         if (!fixture.IsSetupCompleted)
            throw ErrorCodes.Setup.SetupNotCompleted.Exception();
      }
   }
}
