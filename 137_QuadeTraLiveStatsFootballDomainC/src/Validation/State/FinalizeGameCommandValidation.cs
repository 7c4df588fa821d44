/*
 * Lets FinalizeGameCommand through only when the fixture's state is Finished.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class FinalizeGameCommandValidation : FootballCommandValidation<FinalizeGameCommand>
   {
      public FinalizeGameCommandValidation()
      {
         AddValidation(ValidateGameIsFinished);
      }

      private static void ValidateGameIsFinished(FinalizeGameCommand command, Fixture fixture)
      {
         // This is an exact match, so Completed, Running, Abandoned and every other state are all
         // rejected.
         if (fixture.State != GameState.Finished)
         {
            throw ErrorCodes.Game.Finalize_GameNotFinished.Exception(Resources.GameState_FinalizeGame_Only_finished_game_can_be_finalized_);
         }
      }
   }
}
