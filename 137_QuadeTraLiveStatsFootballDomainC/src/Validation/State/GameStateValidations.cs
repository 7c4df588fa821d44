/*
 * Shared checks for the pre-kick-off flow of the current phase. Both public methods first require
 * the setup to be confirmed and then ask the fixture's current phase-start flow whether the step
 * is allowed. Failures throw InvalidGameStateChange, or SetupNotCompleted when setup is
 * unconfirmed.
 */
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   public static class GameStateValidations
   {
      /// <summary>
      /// Validate if it is possible to transit between kick off states
      /// </summary>
      /// <param name="advanceTo">next state</param>
      /// <param name="fixture">current fixture</param>
      public static void ValidateCanTransitTo(PhaseStartState advanceTo, Fixture fixture)
      {
         // Confirmation is checked before the flow is read, so an unconfirmed game always reports
         // the setup error.
         ValidateIsSetupConfirmed(fixture);

         var phaseStartFlow = fixture.GetCurrentPhaseStartFlow();
         // Asking for the state the flow is already in passes without consulting CanAdvanceTo.
         // Example: flow in WaitingForKickOff with advanceTo WaitingForKickOff succeeds.
         if(phaseStartFlow.State != advanceTo &&
            phaseStartFlow.CanAdvanceTo(advanceTo) == false)
            throw ErrorCodes.Setup.InvalidGameStateChange.Exception(string.Format(Resources.GameState_ValidateCanAdvancePreGame_Invalid_PreGame_state_transition__Could_not_transit_from__0__to__1__, phaseStartFlow.State, advanceTo));
      }

      public static void ValidateCanUndoPreparationForKickOff(Fixture fixture)
      {
         ValidateIsSetupConfirmed(fixture);

         // Whether an undo is possible is decided by the flow itself.
         if(fixture.GetCurrentPhaseStartFlow().CanUndoPreparationForKickOff() == false)
            throw ErrorCodes.Setup.InvalidGameStateChange.Exception(Resources.GameStateValidations_ValidateCanUndoPreparationForKickOff_Cannot_undo_preparation_for_kick_off);
      }

      private static void ValidateIsSetupConfirmed(Fixture fixture)
      {
         // The message includes the fixture's current State to show where the game actually is.
         if(!fixture.IsSetupConfirmed)
            throw ErrorCodes.Setup.SetupNotCompleted.Exception(string.Format(Resources.GameState_ValidateCanTransitTo_Game_setup_is_not_finished__Game_is_not_in_pregame_state_but_is__0__,fixture.State));
      }
   }
}
