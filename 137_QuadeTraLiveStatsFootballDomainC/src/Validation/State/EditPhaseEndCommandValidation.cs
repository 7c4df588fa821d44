/*
 * Checks an edit of a phase end. The phase is taken from the edited game action. The end must
 * belong to a phase that can close the game, and the new time must not fall before the last action
 * already logged in that phase up to that point. Both rules look up the same action through the
 * fixture's ActionLog.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;
using System.Linq;
using Phase = QuadeTra.LiveStats.Football.Domain.State.Phase;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
   internal class EditPhaseEndCommandValidation : FootballCommandValidation<EditPhaseEndCommand>
   {
      public EditPhaseEndCommandValidation()
      {
         // The last-phase rule is registered before the time rule.
         AddValidation(ValidateIsValidLastPhase);
         AddValidation(ValidateNotMovedBeforeActions);
      }

      private void ValidateIsValidLastPhase(EditPhaseEndCommand command, Fixture fixture)
      {
         // The phase comes from the logged action being edited, not from the fixture's current
         // period.
         var phaseId = fixture.ActionLog.GetGameAction(command.GameActionId).GameTime.Period.Id;
         if (!CanBeLastPhaseEndInGame(fixture.Rules.IsGoldenGoalEnabled, phaseId))
         {
            throw ErrorCodes.Game.EditPhaseEnd_NotLastPhase.Exception(Resources.EditPhaseEndCommandValidation_ValidateNotMovedBeforeActions_Only_last_phase_end_can_be_edited_);
         }
      }

      /// <summary>
      /// Decides from a phase's type and number whether its end can be the last one in the game.
      /// Unknown phase types throw instead of returning false.
      /// </summary>
      private static bool CanBeLastPhaseEndInGame(bool goldenGoalEnabled, Phase phase)
      {
         switch (phase.Type)
         {
            case PhaseType.Regular:
               // In regular time only the second half qualifies. Example: Regular number 1 gives
               // false, Regular number 2 gives true.
               return phase.Number == 2;
            case PhaseType.ExtraTime:
               // With golden goal on, any extra-time half qualifies, because the game can end
               // there. Example: ExtraTime number 1 gives true with golden goal on and false with
               // it off.
               return goldenGoalEnabled || phase.Number == 2;
            case PhaseType.Shootout:
               // A shootout end is never editable through this command.
               return false;
            default:
               throw new ArgumentOutOfRangeException(nameof(phase.Type), phase.Type, null);
         }
      }

      private void ValidateNotMovedBeforeActions(EditPhaseEndCommand command, Fixture fixture)
      {
         var phaseId = fixture.ActionLog.GetGameAction(command.GameActionId).GameTime.Period.Id;
         // Phase transition actions are excluded, so the phase's own start does not count as the
         // last action.
         var actionsUntil = fixture.ActionLog.GetGameActionsInPhaseWithoutPhaseTransitionsUntilAction(phaseId, command.GameActionId);

         // A phase with no actions before the edited one accepts any new end time.
         if (actionsUntil.Length == 0)
         {
            return;
         }
   
         // The latest time is used instead of the last element, so it does not matter how the log
         // orders its actions.
         var lastActionTime = actionsUntil.Max(item => item.GameTime.Time);
   
         // The comparison is strict, so ending exactly at the last action's time is allowed.
         // Example: last action at 44:10; 44:10 passes, 44:00 fails.
         if (command.GameTime < lastActionTime)
         {
            throw ErrorCodes.Game.EditPhaseEnd_EndTimeBeforeLastActionTime.Exception(Resources.EditPhaseEndCommandValidation_ValidateNotMovedBeforeActions_Cannot_edit_phase_end_to_earlier_time_than_of_last_action_in_the_phase);
         }
      }
   }
}
