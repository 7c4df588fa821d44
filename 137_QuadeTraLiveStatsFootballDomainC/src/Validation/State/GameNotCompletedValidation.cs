/*
 * Rejects any command once the fixture's state is Completed. Finished and all other states still
 * pass.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal sealed class GameNotCompletedValidation : ICommandValidation<Command>
   {
      public void Validate(Command command, Fixture fixture)
      {
         if (fixture.State == GameState.Completed)
         {
            throw ErrorCodes.Game.Completed.Exception(Resources.GameIsCompleted);
         }
      }
   }
}
