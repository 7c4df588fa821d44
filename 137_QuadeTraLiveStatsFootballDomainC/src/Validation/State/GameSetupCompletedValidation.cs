/*
 * Rejects a football command while the fixture is still in the Initial state.
 */
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class GameSetupCompletedValidation : ICommandValidation<FootballCommandBase>
   {
      public void Validate(FootballCommandBase command, Fixture fixture)
      {
         // Only Initial fails. Abandoned and Completed pass, so callers add
         // GameNotAbandonedValidation and GameNotCompletedValidation for those states.
         if (fixture.State == GameState.Initial)
         {
            throw ErrorCodes.Game.GameSetupNotFinishedProcessNotAllowed.Exception(
               Resources.GameSetupIsNotFinished);
         }
      }
   }
}
