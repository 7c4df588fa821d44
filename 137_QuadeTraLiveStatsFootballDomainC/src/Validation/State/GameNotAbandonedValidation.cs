/*
 * Rejects any command once the fixture's state is Abandoned. Every other state passes this check.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal sealed class GameNotAbandonedValidation : ICommandValidation<Command>
   {
      public void Validate(Command command, Fixture fixture)
      {
         if (fixture.State == GameState.Abandoned)
         {
            throw ErrorCodes.Game.Abandoned.Exception(Resources.GameState_ValidateGameNotAbandoned_Cannot_register_any_action_when_game_is_abandoned_);
         }
      }
   }
}
