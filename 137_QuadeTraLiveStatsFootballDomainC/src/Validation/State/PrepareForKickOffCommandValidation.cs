/*
 * Checks a PrepareForKickOffCommand in either direction through GameStateValidations.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   /// <summary>
   /// Common validation of PrepareForKickOff command
   /// </summary>
   public class PrepareForKickOffCommandValidation : FootballCommandValidation<PrepareForKickOffCommand>
   {
      public PrepareForKickOffCommandValidation()
      {
         AddValidation(ValidateGameState);
      }

      private static void ValidateGameState(PrepareForKickOffCommand command, Fixture fixture)
      {
         // When IsPrepared is true the flow must be able to reach WaitingForKickOff; when it is
         // false the existing preparation must be undoable. Both paths require a confirmed setup.
         if (command.IsPrepared)
            GameStateValidations.ValidateCanTransitTo(PhaseStartState.WaitingForKickOff, fixture);
         else
            GameStateValidations.ValidateCanUndoPreparationForKickOff(fixture);
      }
   }
}
