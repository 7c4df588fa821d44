/*
 * Limits changes of the kick-off team to the first half of a phase. The edited action must be
 * logged as a PhaseStartedAction, and a penalty shootout is rejected with its own error.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class EditPhaseKickOffCommandValidation : FootballCommandValidation<EditPhaseKickOffCommand>
   {
      public EditPhaseKickOffCommandValidation()
      {
         AddValidation(ValidateIsFirstHalfOfPhase);
      }

      private static void ValidateIsFirstHalfOfPhase(EditPhaseKickOffCommand command, Fixture fixture)
      {
         // The typed lookup reads the phase from the logged phase-start action named by the
         // command.
         var action = fixture.ActionLog.GetGameAction<PhaseStartedAction>(command.GameActionId);
         // The shootout test comes first, so a shootout start reports the shootout error even
         // though its number could be 1.
         if (action.GameTime.Period.Id.Type == PhaseType.Shootout)
         {
            throw ErrorCodes.Game.EditPhaseKickOf_PenaltyShootout.Exception(
               Resources.EditPhaseKickOffCommandValidation_ValidateIsFirstHalfOfPhase_Cannot_change_phase_kick_off_team_for_penalty_shootout_);
         }
         // Any half other than number 1 fails, for regular time and extra time alike.
         if (action.GameTime.Period.Id.Number != 1)
         {
            throw ErrorCodes.Game.EditPhaseKickOf_OtherThanFirstHalf.Exception(Resources.EditPhaseKickOffCommandValidation_ValidateIsFirstHalfOfPhase_Cannot_change_kick_off_team_of_second_half_);
         }
      }
   }
}
