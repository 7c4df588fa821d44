/*
 * Accepts any command only while the fixture's state is Running. Because it is typed on Command,
 * it can be attached to validations for any command type.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// Verifies that the game is running.
   /// </summary>
   internal sealed class GameInProgressValidation : ICommandValidation<Command>
   {
      public void Validate(Command command, Fixture fixture)
      {
         // This is an exact match, so every state other than Running fails, including Initial and
         // Finished.
         if (fixture.State != GameState.Running)
         {
            throw ErrorCodes.Game.Process_GameNotInProgress.Exception(Resources.GameNotInProgress);
         }
      }
   }
}
